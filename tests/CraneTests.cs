// A level's crane phase and the rules it rests on, through the scenes the start builds.
// The crane (start/LevelScenes.cs) starts at z 860 between its blockers at 840 and 870; its arm reaches the
// wagon's goods trigger when turned left by 56..124 degrees, the goods inside it only while the arm is lowered.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test boots one level through LevelPlay, lets game time pass through Host, and reads the
/// crane, arm, tutorial and goods back from singletons and named scene objects. Click fires a
/// button's listeners, Touch holds a finger on a pad's screen point and Hold keeps a key down, each
/// for a fixed time. The asserted positions and angles therefore rest on the rates and limits the
/// levels give the crane.
/// </summary>
public class CraneTests
{
	static Transform Crane { get { return CranePhysics.Instance.transform; } }
	/// <summary>
	/// DeltaAngle folds the 0..360 yaw into -180..180, so a left turn reads negative: 300 becomes
	/// -60.
	/// </summary>
	static float Yaw { get { return Mathf.DeltaAngle(0f, GameObject.Find("Machine").transform.eulerAngles.y); } }
	/// <summary>
	/// Read as about 2.5 degrees when lowered and 9 when lifted.
	/// </summary>
	static float Arm { get { return CranePhysics.Instance.Hydrolics.transform.localEulerAngles.x; } }
	static bool CraneUI { get { return GameObject.Find("CraneControls").GetComponent<Canvas>().enabled; } }
	static Button Button(string name) { return GameObject.Find(name).GetComponent<Button>(); }
	static string Tip { get { return CraneInstruction.Instance.text.text; } }

	static void Click(string name, float wait = 0.5f)
	{
		// Fires the listeners directly rather than pressing on screen, then runs wait seconds so
		// the action can play out.
		Button(name).onClick.Invoke();
		Host.Run(wait);
	}

	// holds a finger on an on-screen control for that long
	static void Touch(string pad, float seconds)
	{
		// Placed through the controls camera so it lands on that pad; Clear afterwards drops every
		// touch, not only this one.
		Touch t = new Touch();
		t.phase = TouchPhase.Stationary;
		t.position = GameObject.Find("CraneControlsCam").GetComponent<Camera>().WorldToScreenPoint(GameObject.Find(pad).transform.position);
		Host.Touches.Add(t);
		Host.Run(seconds);
		Host.Touches.Clear();
	}

	static void Hold(KeyCode key, float seconds)
	{
		Host.Keys.Add(key);
		Host.Run(seconds);
		Host.Keys.Remove(key);
	}

	[Fact]
	public void IntroCamera_FliesItsPath_ThenCraneControlsComeOn()
	{
		// At 3 s the intro camera is still flying and the game waits in its initial delay; by 7 s
		// the crane camera holds camera point 3.
		LevelPlay.Start(2);
		Camera cam = Camera.main;
		Vector3 from = cam.transform.position;
		Host.Run(3f);
		Assert.Equal(eGAME_STATE.InitialDelay, GlobalVariables.mGameState);
		Assert.False(CraneUI);
		Assert.False(cam.GetComponent<CraneCameraControl>().enabled);
		Assert.True(Vector3.Distance(from, cam.transform.position) > 10f);
		Host.Run(4f);
		Assert.True(CraneUI);
		Assert.True(cam.GetComponent<CraneCameraControl>().enabled);
		Assert.False(cam.GetComponent<IntroCamera>().enabled);
		Assert.True(Vector3.Distance(cam.transform.position, CranePhysics.Instance.CamPoints[3].position) < 1f);
		Assert.Contains("Up: image Up", Host.Screen());
	}

	[Fact]
	public void Level1_TutorialHand_FollowsTouchesAndLift_Steps1To5()
	{
		LevelPlay.Start(1);
		Host.Run(7.2f);
		Assert.Contains("\"Load the goods onto the train with the crane.\"", Host.Screen());
		Click("OK", 0.7f);
		Assert.Equal("Tap this button to move the crane to the right.", Tip);
		Assert.Equal(CraneInstruction.Instance.Pos1, CraneInstruction.Instance.HandImg.transform.localPosition);
		// After OK only the Right pad is open, so this Up touch leaves the crane at 860; helpCount
		// and the hand position follow each step.
		Touch("Up", 0.5f);
		Assert.Equal(860f, Crane.position.z);
		Touch("Right", 0.2f);
		Assert.Equal(2, CraneInstruction.Instance.helpCount);
		Assert.True(Yaw >= 24f);
		Host.Run(1f);
		Assert.Equal("Good. now use this button to pick the load.", Tip);
		Click("Lift", 1f);
		Assert.Equal(9f, Arm, 1);
		Assert.Equal("great job! move forward by using this button.", Tip);
		Assert.Equal(CraneInstruction.Instance.Pos3, CraneInstruction.Instance.HandImg.transform.localPosition);
		Touch("Up", 1.5f);
		Assert.Equal(4, CraneInstruction.Instance.helpCount);
		Assert.True(Crane.position.z <= 853f);
		Host.Run(1.2f);
		Assert.Equal("turn left to dock the load near the train.", Tip);
		Assert.False(Button("Drop").interactable);
		Touch("Left", 0.8f);
		Assert.Equal(5, CraneInstruction.Instance.helpCount);
		// Below -61 the arm is inside the 56..124 degree turn that reaches the wagon, which
		// enables Drop; nothing counts while the arm is lifted.
		Assert.True(Yaw < -61f);
		Host.Run(1.2f);
		Assert.Equal("DROP THE LOAD ON THE CARRIER \nBY USING THIS BUTTON. hAVE A SAFE JOURNEY!", Tip);
		Assert.True(Button("Drop").interactable);
		Assert.Equal(0, GoodsController.Instance.GoodsCount);
	}

	[Fact]
	public void GoodsLoweredIntoWagon_AreCounted_AllIn_TrainStartsDriving()
	{
		// Only Drop, lowering the arm over the wagon, puts level 5's two goods inside the counting
		// trigger.
		LevelPlay.Start(5);
		Host.Run(7f);
		Assert.Equal(2, LevelData.Instance.TotalTarget);
		Click("Lift");
		Hold(KeyCode.LeftArrow, 0.9f);
		Assert.Equal(0, GoodsController.Instance.GoodsCount);
		Click("Drop", 0.4f);
		Assert.Equal(2, GoodsController.Instance.GoodsCount);
		Assert.Equal(2, LevelData.Instance.NumberOfGoods);
		// Meeting the target starts driving at once; after that, Lift and the arrow keys no longer
		// move the arm or the crane.
		Assert.Equal(eGAME_STATE.GamePlay, GlobalVariables.mGameState);
		Assert.True(CheckGoodsFall.Instance.isTrainStart);
		Assert.False(CraneUI);
		LevelPlay.Do("click Lift");
		Host.Run(1f);
		Assert.Equal(2.5f, Arm, 1);
		Assert.False(Camera.main.GetComponent<CraneCameraControl>().enabled);
		Assert.True(CameraSmoothFollowWithRotation.Instance.enabled);
		Assert.Equal(e_CAMERA_MODE.FreeHandView, GlobalVariables.mCameraMode);
		float z = Crane.position.z;
		Hold(KeyCode.UpArrow, 0.5f);
		Assert.Equal(z, Crane.position.z);
		Assert.False(GameObject.Find("Goods_Item1").GetComponent<MeshRenderer>().enabled);
		GameObject.Find("Accelerometer").GetComponent<Slider>().value = 0.5f;
		Host.Run(3f);
		Transform train = TrainMovementScript.Instance.transform;
		Assert.True(train.position.z > 870f);
		Assert.True(Vector3.Distance(Camera.main.transform.position, train.position) < 20f);
	}

	[Fact]
	public void Blockers_ClampTheCrane_KeysMoveAndTurn_ArmLiftsAndLowers()
	{
		// One second of Up touch goes from 870 to 865, 5 units a second. At that rate 5 s up
		// covers 25 and 7 s down covers 35, overshooting the 20 and 30 to the blockers, so ending
		// exactly on 840 and 870 shows the clamp.
		LevelPlay.Start(2);
		Host.Run(7f);
		Hold(KeyCode.UpArrow, 5f);
		Assert.Equal(840f, Crane.position.z, 0);
		Hold(KeyCode.DownArrow, 7f);
		Assert.Equal(870f, Crane.position.z, 0);
		Hold(KeyCode.RightArrow, 0.3f);
		Assert.Equal(30f, Yaw, 0);
		Touch("Left", 0.2f);
		Assert.Equal(0f, Yaw, 0);
		Touch("Down", 0.5f);
		Assert.Equal(870f, Crane.position.z, 0);
		Touch("Up", 1f);
		Assert.Equal(865f, Crane.position.z, 0);
		Assert.Equal(2.5f, Arm, 1);
		Click("Lift");
		Assert.Equal(9f, Arm, 1);
		Click("Drop");
		Assert.Equal(2.5f, Arm, 1);
	}

	// level 1's tutorial locks the on-screen controls until their step; the arrow keys still move the crane
	[Fact]
	public void Tutorial_LocksPadsAndDropUntilTheirStep_KeysStillMove()
	{
		LevelPlay.Start(1);
		Host.Run(7.2f);
		Assert.False(Button("Drop").interactable);
		Assert.False(Button("Reset").interactable);
		Touch("Right", 0.3f);
		Touch("Up", 0.3f);
		Assert.Equal(0f, Yaw, 1);
		Assert.Equal(860f, Crane.position.z);
		Click("OK");
		Hold(KeyCode.RightArrow, 0.3f);
		Assert.Equal(2, CraneInstruction.Instance.helpCount);
		Host.Run(1f);
		Assert.True(CraneInstruction.Instance.HandImg.activeSelf);
		// The Right pad's step is over, so this touch adds nothing to the key's 30. The Up key
		// still moves the crane before its step comes.
		Touch("Right", 0.3f);
		Assert.Equal(30f, Yaw, 0);
		Hold(KeyCode.UpArrow, 0.3f);
		Assert.True(Crane.position.z < 860f);
		Assert.Equal(2, CraneInstruction.Instance.helpCount);
	}

	[Fact]
	public void GoodsFalling_BeforeStartIgnored_AfterStartFailLevel_GoodsWrecked_RetryClearsLatch()
	{
		// A fall before driving only renames the goods; once driving has started, the same fall
		// fails the level on the next frame.
		LevelPlay.Start(5);
		Host.Run(7f);
		GameObject first = GameObject.Find("Goods_Item1");
		first.transform.position = new Vector3(-10f, -0.5f, 850f);
		Host.Run(2f);
		Assert.Equal("GoodsFalled", first.name);
		Assert.Equal(eGAME_STATE.InitialDelay, GlobalVariables.mGameState);

		LevelPlay.Drive(2);
		GameObject.Find("Goods_Item1").transform.position = new Vector3(-10f, -0.5f, 850f);
		Host.Step();
		Assert.Equal(eGAME_STATE.LevelFailed, GlobalVariables.mGameState);
		Assert.Equal(e_CAMERA_MODE.GoodsFallDownView, GlobalVariables.mCameraMode);
		Host.Run(2f);
		Assert.True(LevelEnabler.LFAiled);
		Assert.Equal("Goods Wrecked", LevelEnabler.mee.LevelFailText.text);
		Assert.Contains("\"Goods Wrecked\"", Host.Screen());
		// Retry reloads level 2 and clears the LFAiled latch.
		GamePlayManager.Instance.OnButtonClick("Retry");
		LevelPlay.Loads("Game_Level2");
		Host.Step();
		Assert.False(LevelEnabler.LFAiled);
		Assert.Equal(eGAME_STATE.InitialDelay, GlobalVariables.mGameState);
	}

	[Fact]
	public void Reset_ReloadsTheLevel()
	{
		LevelPlay.Start(2);
		Host.Run(7f);
		Hold(KeyCode.UpArrow, 1f);
		Assert.True(Crane.position.z < 860f);
		// Reset passes through the loading scene back into level 2, with the crane again at 860.
		Click("Reset", 0f);
		LevelPlay.Loads("LoadingScene");
		LevelPlay.Loads("Game_Level2");
		Host.Step();
		Assert.Equal(860f, Crane.position.z);
		Assert.Equal(0, GoodsController.Instance.GoodsCount);
	}
}
