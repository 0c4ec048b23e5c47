// A level's driving phase and the rules it rests on, through the scenes the start builds.
// The track (start/LevelScenes.Driving.cs), in metres run from the start, the train's front 10 further:
// limit 60 at 0, horn zone 100-200, signal 250 (red on even levels), switch 280-330, static camera 350-420,
// limit 40 at 450, first station 500-560 with its road blocker at 562.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts a level that is already driving, through LevelPlay.Drive, steps it frame by
/// frame, and reads results from on-screen texts, canvases, player prefs and GlobalVariables.
/// Helpers set the throttle slider and step until a run distance or a state is reached, and press
/// buttons by name through GamePlayManager.OnButtonClick. The triggers meet the train's front, so
/// driving to run d puts the front at d + 10, which is how each test lands in a zone.
/// </summary>
public class DrivingTests
{
	static GamePlayManager Game { get { return GamePlayManager.Instance; } }
	static Transform Train { get { return TrainMovementScript.Instance.transform; } }
	static eGAME_STATE State { get { return GlobalVariables.mGameState; } }
	static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
	static int XP { get { return int.Parse(Text("XPGained")); } }
	static Slider Slider(string name) { return GameObject.Find(name).GetComponent<Slider>(); }
	static bool Shown(string canvas) { return GameObject.Find(canvas).GetComponent<Canvas>().enabled; }
	static bool On(string image) { return GameObject.Find(image).GetComponent<Image>().enabled; }
	/// <summary>
	/// Panels are children named like the e_INSTRUCTION_STATE values, so a state's ToString finds
	/// its panel.
	/// </summary>
	static bool Panel(string name) { return InstructionHandler.Instance.transform.FindChild(name).gameObject.activeSelf; }
	static float Run { get { return Train.position.z - GameObject.Find("TrainPos").transform.position.z; } }

	static void Click(string name)
	{
		Game.OnButtonClick(name);
		Host.Step();
	}

	// throttle t until the train has run d, then one frame more for the triggers it reached
	static void DriveTo(float d, float t)
	{
		Slider("Accelerometer").value = t;
		// A step is 1/60 s (Loads allows 600 steps for 10 s), so the cap is 150 s; a train that
		// never reaches d goes unnoticed until the next assertion.
		for (int i = 0; i < 9000 && Run < d; i++)
			Host.Step();
		Host.Step();
	}

	static void Until(eGAME_STATE s)
	{
		for (int i = 0; i < 900 && State != s; i++)
			Host.Step();
	}

	// brakes from d and waits for the stop in the station's trigger
	static void StopAt(float d, float t)
	{
		DriveTo(d, t);
		// Braking starts with the front at d + 10, so d must leave room for the train to come to
		// rest inside 500-560.
		Slider("Accelerometer").value = 0f;
		Until(eGAME_STATE.Station);
	}

	[Fact]
	public void Throttle_SetsSpeed_WarnsAboveLimit_LimitTriggerSetsLimit_XpAndStarsFollow()
	{
		LevelPlay.Drive(3);
		Slider("Accelerometer").value = 0.8f;
		Host.Run(5f);
		// Speed is a hundred times the throttle: 80 is over the starting limit of 60 and shows
		// red, while 50 is under it and shows white.
		Assert.Equal(80f, TrainMovementScript.Instance.m_fTrainSpeed);
		Assert.Equal("80", Text("SpeedText"));
		Assert.Equal(Color.red, GameObject.Find("SpeedText").GetComponent<Text>().color);
		Slider("Accelerometer").value = 0.5f;
		Host.Run(2f);
		Assert.Equal("50", Text("SpeedText"));
		Assert.Equal(Color.white, GameObject.Find("SpeedText").GetComponent<Text>().color);
		int xp = XP;
		Host.Run(4f);
		// Four seconds at 50 earn 15 to 20 XP, not yet enough for a star.
		Assert.InRange(XP - xp, 15, 20);
		Assert.False(On("Star1"));
		// With the front at 105 the train is in the horn zone, and the horn's 250 XP lifts the
		// total into the one-star band.
		DriveTo(95f, 0.5f);
		Click("Horn");
		Assert.True(XP >= LevelData.Instance.mi_XPRequired1 && XP < LevelData.Instance.mi_XPRequired2);
		Assert.True(On("Star1"));
		Assert.False(On("Star2"));
		// With the front at 455 the train is past the 40 sign at 450; the next frame marks 50 as
		// too fast, and no XP accrues over the limit.
		DriveTo(445f, 0.5f);
		Assert.Equal("40", Text("SpeedLimit"));
		Host.Step();
		Assert.Equal(Color.red, GameObject.Find("SpeedText").GetComponent<Text>().color);
		xp = XP;
		Host.Run(3f);
		Assert.Equal(xp, XP);
	}

	[Fact]
	public void Horn_Signal_Switch_StaticCamera_CameraButton_Light()
	{
		// Level 2 is even, so its signal is red; a second horn in the same zone adds nothing.
		LevelPlay.Drive(2);
		DriveTo(95f, 0.5f);
		int xp = XP;
		Game.OnButtonClick("Horn");
		Assert.Equal(xp + 250, XP);
		Assert.Equal("250XP", Text("WarningText"));
		Game.OnButtonClick("Horn");
		Assert.Equal(xp + 250, XP);
		DriveTo(235f, 0.5f);
		xp = XP;
		// Going from run 235 to 240 brings the front to the red signal at 250. That costs 100,
		// less the few XP earned over those 5 m, hence -100..-95.
		DriveTo(240f, 0.5f);
		Assert.Equal("Signal broke -100xp", Text("WarningText"));
		Assert.InRange(XP - xp, -100, -95);

		DriveTo(272f, 0.5f);
		// With the front at 282 the train is inside the switch zone, where the slider swaps the
		// straight track for the changed one.
		Slider("DirectionChangeSlider").value = 1f;
		Host.Step();
		Assert.NotNull(GameObject.Find("ChangedTrack"));
		Assert.Null(GameObject.Find("StraightTrack"));
		DriveTo(312f, 0.5f);
		Assert.Equal(4f, Train.position.x);

		DriveTo(342f, 0.5f);
		// With the front at 352 the train is in the static camera zone, which holds BridgeView_1
		// against the camera button.
		Assert.Equal(e_CAMERA_MODE.BridgeView_1, GlobalVariables.mCameraMode);
		Click("CameraButton");
		Assert.Equal(e_CAMERA_MODE.BridgeView_1, GlobalVariables.mCameraMode);
		Host.Run(2f);
		Assert.True(Vector3.Distance(Camera.main.transform.position, GameObject.Find("BridgeView").transform.position) < 1f);
		DriveTo(412f, 0.5f);
		Assert.Equal(e_CAMERA_MODE.FreeHandView, GlobalVariables.mCameraMode);
		Click("CameraButton");
		Assert.Equal(e_CAMERA_MODE.DriverView, GlobalVariables.mCameraMode);

		Click("Light");
		Assert.True(Train.FindChild("Lights").gameObject.activeSelf);
		Click("Light");
		Assert.False(Train.FindChild("Lights").gameObject.activeSelf);
	}

	[Fact]
	public void StationStop_CompletesLevel_StarsCoinsScoreUnlock_CountsUp_NextLevel()
	{
		// Level 3's signal is green, and throttle 0.35 keeps the speed at 35, under both limits,
		// so with the horn the XP reaches the two-star band.
		LevelPlay.Drive(3);
		DriveTo(95f, 0.35f);
		Click("Horn");
		StopAt(495f, 0.35f);
		Assert.Equal("Station Reached", Text("WarningText"));
		Assert.Equal(e_CAMERA_MODE.StationView, GlobalVariables.mCameraMode);
		Host.Run(5.9f);
		Assert.Equal(eGAME_STATE.Station, State);
		Host.Run(0.2f);
		Assert.Equal(eGAME_STATE.LevelComplete, State);
		Assert.True(Shown("LevelComplete"));
		Assert.False(Shown("GamePlayUICanvas"));

		LevelData data = LevelData.Instance;
		int xp = XP;
		Assert.InRange(xp, data.mi_XPRequired2, data.mi_XPRequired3 - 1);
		// The totals equal this level's own 2 stars, two-star coins and XP, and the next level, 4,
		// is unlocked.
		Assert.Equal(2, PlayerPrefs.GetInt(GlobalVariables.sStarsGainedInEachLevel + 3));
		Assert.Equal(2, PlayerPrefs.GetInt(GlobalVariables.sTotalStarsGained));
		Assert.Equal(data.mi_CoinReward2, PlayerPrefs.GetInt(GlobalVariables.sTotalCoinsAvaliable));
		Assert.Equal(xp, PlayerPrefs.GetInt(GlobalVariables.sTotalScoreInGame));
		Assert.Contains("PlayGameServices.submitScore(" + GSConfig.LeaderBoardID + ", " + xp + ")", Host.Log);
		Assert.Equal(4, PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels));

		Host.Run(0.6f);
		Assert.NotEqual(xp.ToString(), Text("LC_XPEarned"));
		Host.Run(2f);
		Assert.Equal(xp.ToString(), Text("LC_XPEarned"));
		Assert.Equal(data.mi_CoinReward2.ToString(), Text("LC_RewardEarned"));
		Assert.True(On("LC_Star1") && On("LC_Star2") && !On("LC_Star3"));

		Click("NextLevel");
		Assert.Equal(4, GlobalVariables.iCurrentLevel);
		LevelPlay.Loads("TrainSelection");
	}

	[Fact]
	public void ExitFromPlay_FailsWithTryAgain_RetryReloadsTheLevel()
	{
		LevelPlay.Drive(2);
		Click("UnityBackButton");
		Assert.Equal(eGAME_STATE.ExitPopUp, State);
		Assert.True(Shown("ExitCanvas"));
		// The exit pop-up has stopped time within this second; Exit then fails the level with Try
		// Again !.
		Host.Run(1f);
		Assert.Equal(0f, Time.timeScale);
		Click("Exit");
		Host.Run(1f);
		Assert.Equal(eGAME_STATE.LevelFailed, State);
		Assert.True(Shown("LevelFailed"));
		Assert.Equal("Try Again !", Text("LevelFailText"));
		Click("Retry");
		LevelPlay.Loads("Game_Level2");
	}

	[Fact]
	public void Pause_Sound_MoreGames_Resume_ExitPopUpPlayOn_PauseHome()
	{
		LevelPlay.Drive(2);
		// Pause stops time and swaps the play UI for its pop-up; Sound stores 1 and shows the off
		// sprite; Resume restores both.
		Click("PauseButton");
		Assert.Equal(eGAME_STATE.Pause, State);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Shown("PausePopUp") && !Shown("GamePlayUICanvas"));
		Click("Sound");
		Assert.Equal(1, PlayerPrefs.GetInt(GlobalVariables.sSoundsString));
		Assert.Equal("Sound_Off", GameObject.Find("Sound").GetComponent<Image>().sprite.name);
		Click("MoreGames");
		Assert.Contains("OpenURL: " + gameConfigs.MoregameLink, Host.Log);
		Click("Resume");
		Assert.Equal(eGAME_STATE.GamePlay, State);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Shown("GamePlayUICanvas"));

		Click("UnityBackButton");
		Host.Run(1f);
		Click("PlayOn");
		Host.Run(1f);
		Assert.Equal(eGAME_STATE.GamePlay, State);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Shown("ExitCanvas"));

		Click("PauseButton");
		Click("Home");
		LevelPlay.Loads("MenuScene");
	}

	// Once a level's result has counted up, a rate level of the config shows the rate pop-up, else a
	// share level the share pop-up, else neither.
	static eGAME_STATE Complete(int n)
	{
		LevelPlay.Drive(n);
		// Stopping at 490 brings the front to 500, the start of the station. At 2.9 s no pop-up
		// has come; the state 0.2 s later shows whether one did.
		StopAt(490f, 0.6f);
		Until(eGAME_STATE.LevelComplete);
		Host.Run(2.9f);
		Assert.Equal(eGAME_STATE.LevelComplete, State);
		Host.Run(0.2f);
		return State;
	}

	[Fact]
	public void LevelComplete_RateLevelRates_ShareLevelShares_OtherLevelNeither()
	{
		Assert.Equal(eGAME_STATE.LevelComplete, Complete(5));
		// under 100 XP the result still counts up to it
		Assert.Equal(XP.ToString(), Text("LC_XPEarned"));
		// Level 2 shares: the share pop-up replaces the result, and Share posts a feed entry and
		// brings the result back.
		Assert.Equal(eGAME_STATE.Share, Complete(2));
		Assert.True(Shown("ShareCanvas") && !Shown("LevelComplete"));
		Click("Share");
		Assert.Contains(Host.Log, l => l.StartsWith("FB.Feed"));
		Assert.True(Shown("LevelComplete"));
		// Level 3 rates: Rate stores the rated flag and opens the store page for the package id.
		Assert.Equal(eGAME_STATE.Rate, Complete(3));
		Assert.Equal("Enjoying the ride? Please rate the game.", Text("Ratetext"));
		Click("Rate");
		Assert.Equal(1, PlayerPrefs.GetInt(GlobalVariables._sRatingString));
		Assert.Contains("OpenURL: market://details?id=" + gameConfigs.gamePackageID, Host.Log);
		LevelPlay.Loads("TrainSelection");
	}

	[Fact]
	public void Level1Tutorial_CameraOkStepsThrottle_StartsTimer_TriggerHintsPauseUntilOk()
	{
		LevelPlay.Drive(1);
		Assert.Equal(e_INSTRUCTION_STATE.CameraButton, GlobalVariables.mInsState);
		Assert.True(Panel("CameraButton"));
		Click("PauseButton");
		Assert.Equal(eGAME_STATE.GamePlay, State);
		// Presses until the step moves on, at most twice, ending on TimeForLevels in the free
		// view.
		for (int i = 0; i < 2 && GlobalVariables.mInsState == e_INSTRUCTION_STATE.CameraButton; i++)
			Click("CameraButton");
		Assert.Equal(e_INSTRUCTION_STATE.TimeForLevels, GlobalVariables.mInsState);
		Assert.Equal(e_CAMERA_MODE.FreeHandView, GlobalVariables.mCameraMode);
		foreach (e_INSTRUCTION_STATE s in new[] { e_INSTRUCTION_STATE.SpeedLimit, e_INSTRUCTION_STATE.Speed, e_INSTRUCTION_STATE.XpPoints, e_INSTRUCTION_STATE.Accelration })
		{
			Click("InsOkButton");
			Assert.Equal(s, GlobalVariables.mInsState);
			Assert.True(Panel(s.ToString()) && !Panel("TimeForLevels"));
		}
		// The timer stays frozen through the OK steps and through the Break step that the first
		// throttle starts; it runs only once Break ends.
		string time = Text("GameTimer");
		Host.Run(1f);
		Assert.Equal(time, Text("GameTimer"));
		Slider("Accelerometer").value = 0.6f;
		Host.Step();
		Assert.Equal(e_INSTRUCTION_STATE.Break, GlobalVariables.mInsState);
		Host.Run(2.9f);
		Assert.Equal(time, Text("GameTimer"));
		Host.Run(1.2f);
		Assert.Equal(e_INSTRUCTION_STATE.NoInstruction, GlobalVariables.mInsState);
		Assert.NotEqual(time, Text("GameTimer"));

		// By run 50 a hint trigger has paused the game at time scale 0 on the SpeedLimit panel,
		// until OK.
		DriveTo(50f, 0.6f);
		Host.Run(0.3f);
		Assert.Equal(eGAME_STATE.Instruction, State);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Panel("SpeedLimit"));
		Click("InsOkButton");
		Assert.Equal(eGAME_STATE.GamePlay, State);
		Assert.Equal(1f, Time.timeScale);
		DriveTo(90f, 0.6f);
		Host.Run(0.3f);
		Assert.Equal(e_INSTRUCTION_STATE.Horn, GlobalVariables.mInsState);
		Click("Halt");
		Assert.Equal(eGAME_STATE.GamePlay, State);
		Assert.Equal(e_INSTRUCTION_STATE.NoInstruction, GlobalVariables.mInsState);
	}

	// a hint trigger passed while the exit pop-up is up (the train still runs for 0.5 s) shows no hint
	[Fact]
	public void HintTriggerPassedUnderTheExitPopUp_ShowsNoHint_PlayOnResumes()
	{
		// Goes through the same steps as the tutorial test: camera presses, four OKs, 4.2 s for
		// Break to end, then OK on the speed-limit hint.
		LevelPlay.Drive(1);
		for (int i = 0; i < 2 && GlobalVariables.mInsState == e_INSTRUCTION_STATE.CameraButton; i++)
			Click("CameraButton");
		for (int i = 0; i < 4; i++)
			Click("InsOkButton");
		Slider("Accelerometer").value = 0.6f;
		Host.Run(4.2f);
		DriveTo(50f, 0.6f);
		Host.Run(0.3f);
		Click("InsOkButton");
		DriveTo(85f, 0.6f);
		Click("UnityBackButton");
		Host.Run(1f);
		// Under the pop-up the train has gone past 90, where the tutorial test met the Horn step,
		// yet no Horn panel is up.
		Assert.True(Run > 90f);
		Assert.False(Panel("Horn"));
		Click("PlayOn");
		Assert.Equal(eGAME_STATE.GamePlay, State);
		Assert.Equal(1f, Time.timeScale);
	}

	// the rules
	[Fact]
	public void TimeOut_FailsTheLevel()
	{
		LevelPlay.Drive(2);
		Host.Run(LevelData.Instance.mf_TimeInSec[0] + 1f);
		Assert.Equal("00 : 00", Text("GameTimer"));
		Assert.Equal(eGAME_STATE.LevelFailed, State);
		Assert.True(Shown("LevelFailed"));
		Assert.Equal("Time Out!", Text("LevelFailText"));
	}

	[Fact]
	public void CrashIntoTheRoadBlocker_FailsTheLevel_HomeLeaves()
	{
		LevelPlay.Drive(2);
		// With the front at 570 the train is past the road blocker at 562, hit at 50: the level
		// fails as Crashed!, and 3 s later the train is at rest.
		DriveTo(560f, 0.5f);
		Host.Run(1f);
		Assert.Equal(eGAME_STATE.LevelFailed, State);
		Assert.Equal("Crashed!", Text("LevelFailText"));
		Host.Run(3f);
		Assert.Equal(0f, TrainMovementScript.Instance.m_fTrainSpeed);
		Click("Home");
		LevelPlay.Loads("MenuScene");
	}

	[Fact]
	public void HornMissed_Costs100_NeverBelowZero()
	{
		LevelPlay.Drive(3);
		// Without a horn, XP with the front at 190 is 1..99; leaving the zone at 200 costs 100,
		// floored at 0.
		DriveTo(180f, 0.5f);
		int xp = XP;
		Assert.InRange(xp, 1, 99);
		DriveTo(190f, 0.5f);
		Assert.Equal("- 100XP", Text("WarningText"));
		Assert.Equal(0, XP);
	}

	[Fact]
	public void StationBeforeTheLast_OpensItsBlocker_RestartsTheTimer_LastOneCompletes()
	{
		LevelPlay.Drive(6);
		// Level 6 stops twice. After the first stop the game plays on with one stop counted, the
		// timer back at 01:50 and RoadBlocker1 gone, so passing 562 no longer crashes.
		StopAt(490f, 0.5f);
		Host.Run(6.1f);
		Assert.Equal(eGAME_STATE.GamePlay, State);
		Assert.Equal(1, LevelData.Instance.mi_NoOfStops);
		Assert.Equal("01 : 50", Text("GameTimer"));
		Assert.Null(GameObject.Find("RoadBlocker1"));
		DriveTo(640f, 0.5f);
		Assert.Equal(eGAME_STATE.GamePlay, State);
		StopAt(890f, 0.5f);
		Host.Run(6.1f);
		Assert.Equal(eGAME_STATE.LevelComplete, State);
	}

	[Fact]
	public void BestStarsKept_TotalIsTheSum_UnlockedLevelsNeverLowered()
	{
		LevelPlay.Drive(2);
		// Stored bests are 2 stars on level 1, 3 on level 2, and 9 levels unlocked. Level 2 keeps
		// its 3, the total is 2 + 3 = 5, and 9 is not lowered.
		PlayerPrefs.SetInt(GlobalVariables.sStarsGainedInEachLevel + 1, 2);
		PlayerPrefs.SetInt(GlobalVariables.sStarsGainedInEachLevel + 2, 3);
		PlayerPrefs.SetInt(GlobalVariables.sTotalUnlockedLevels, 9);
		StopAt(490f, 0.5f);
		Until(eGAME_STATE.LevelComplete);
		Assert.Equal(3, PlayerPrefs.GetInt(GlobalVariables.sStarsGainedInEachLevel + 2));
		Assert.Equal(5, PlayerPrefs.GetInt(GlobalVariables.sTotalStarsGained));
		Assert.Equal(9, PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels));
	}

	[Fact]
	public void ExitPopUpClosedAtOnce_TimeKeepsRunning_ExitAtOnceStillFails()
	{
		LevelPlay.Drive(2);
		// PlayOn right after the back button, before the pop-up has stopped time, leaves time
		// running; Exit at once still fails the level.
		Click("UnityBackButton");
		Click("PlayOn");
		Host.Run(1f);
		Assert.Equal(1f, Time.timeScale);
		Click("UnityBackButton");
		Click("Exit");
		Host.Run(1f);
		Assert.True(Shown("LevelFailed"));
	}
}
