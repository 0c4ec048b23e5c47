// The loading page, train selection, level selection and the small components, through the scenes the
// start builds, then the rules they rest on.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test begins with Boot. Values written to PlayerPrefs or GlobalVariables before a scene
/// opens are read when it opens, for example 12000 coins showing as "12000".
/// </summary>
public class SelectionTests
{
	static void Boot()
	{
		LevelPlay.Boot();
		// One second gets past the menu intro. Tests call Boot again partway through to start
		// another case.
		Host.Run(1);
	}

	static void Click(string name)
	{
		// Clicks go to the handler of the loaded scene. Any other scene, the train shop's buttons
		// included, goes to TrainSelectionHandler. The handler is called directly, so a button
		// that is not interactable still gets the click, unlike LevelPlay.Do.
		if (Application.loadedLevelName == "MenuScene")
			MenuPageHandler.Instance.OnButtonClick(name);
		else if (Application.loadedLevelName == "LevelSelection")
			Object.FindObjectOfType<LevelSelectionHandler>().OnButtonClick(name);
		else
			TrainSelectionHandler.Instance.OnButtonClick(name);
		// A single step and no wait; callers add Host.Run where an animation must finish.
		Host.Step();
	}

	// Play (menu) -> TrainSelection, past the shop's entry show.
	static void ToTrainSelection()
	{
		// Starts from the menu. After the scene loads, the 3 s cover the shop's entry show, which
		// in ShopOpens is shown at 0.7 s and hidden by 1.7 s.
		Click("Play");
		LevelPlay.Loads("TrainSelection");
		Host.Run(3);
	}

	static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
	/// <summary>
	/// Reads interactable only, so a false result here does not stop Click from reaching the
	/// handler.
	/// </summary>
	static bool Usable(string name) { return GameObject.Find(name).GetComponent<Button>().interactable; }
	/// <summary>
	/// Canvases are toggled by their enabled flag while the object stays found.
	/// </summary>
	static bool Shown(string name) { return GameObject.Find(name).GetComponent<Canvas>().enabled; }
	/// <summary>
	/// Fixed order: name, power type, gauge, output, cost; cost reads "Selected" for an unlocked
	/// train.
	/// </summary>
	static string[] Details() { return new[] { Text("Name"), Text("PowerType"), Text("Gauge"), Text("Output"), Text("Cost") }; }

	static void Browse(string btn)
	{
		Click(btn);
		// One second for the move to the next train to finish.
		Host.Run(1);
	}

	[Fact]
	public void LoadingPageShowsAFactAndTheLoaderThenLoadsTheScene()
	{
		Boot();
		// The loading page loads the scene named here; with none set, the last LoadingPage test
		// shows it loads nothing.
		GlobalVariables.sSceneToBeLoaded = "LevelSelection";
		Application.LoadLevel("LoadingScene");
		Host.Step();
		Assert.Contains(Text("FactText"), Object.FindObjectOfType<LoadingPage>().Facts);
		Assert.True(GameObject.Find("LoadingWheel"));
		Image bar = GameObject.Find("ProgressBar").GetComponent<Image>();
		// The bar stays at 0 for the first 1.9 s.
		Host.Run(1.9f);
		Assert.Equal(0f, bar.fillAmount);
		// Steps until the bar moves or the scene changes, then checks that it moved first and
		// shows partial progress.
		while (Application.loadedLevelName == "LoadingScene" && bar.fillAmount == 0)
			Host.Step();
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		Assert.InRange(bar.fillAmount, 0.1f, 0.9f);
		LevelPlay.Loads("LevelSelection");
	}

	[Fact]
	public void ShopOpensOnEntryThenNextAndPrevBrowseTheTrains()
	{
		Boot();
		Click("Play");
		LevelPlay.Loads("TrainSelection");
		Host.Run(0.7f);
		Assert.True(Shown("ShopCanvas"));
		Host.Run(1);
		Assert.False(Shown("ShopCanvas"));
		Host.Run(2);
		Assert.Equal(new[] { "Royal Chugger", "COAL", "1800MM", "750KW", "Selected" }, Details());
		Assert.True(Usable("Play"));
		// Prev at the first train stays there and leaves the clicks working
		Browse("Prev");
		Browse("Next");
		Browse("Next");
		Assert.Equal(new[] { "Bullet Breeze", "COAL", "1625MM", "910KW", "10,000" }, Details());
		Assert.True(GameObject.Find("Train3"));
		Assert.False(GameObject.Find("Train1"));
		Assert.True(Usable("Buy"));
		Assert.False(Usable("Play"));
		Browse("Prev");
		Assert.Equal("Speedy Blaze", Text("Name"));
	}

	[Fact]
	public void BuyingATrainWithEnoughCoinsUnlocksItAndDeductsTheCost()
	{
		Boot();
		PlayerPrefs.SetInt(GlobalVariables.sTotalCoinsAvaliable, 12000);
		GlobalVariables.i_CurrentTrainSelected = 2;
		ToTrainSelection();
		Assert.Equal("12000", Text("Coins"));
		Click("Buy");
		// One character per train, '1' for unlocked; buying index 2 turns "1000000000" into
		// "1010000000", and the cost is deducted: 12000 - 10000 = 2000.
		Assert.Equal("1010000000", PlayerPrefs.GetString(GlobalVariables.sTrainsUnlockedString));
		Assert.Equal(2000, PlayerPrefs.GetInt(GlobalVariables.sTotalCoinsAvaliable));
		Assert.Equal("2000", Text("Coins"));
		Assert.Equal("Selected", Text("Cost"));
		Assert.True(Usable("Play"));
	}

	[Fact]
	public void TheShopHereBrowsesSellsAndClosesAndUnlockAllTrainsUnlocksEveryTrainWhenPaid()
	{
		Boot();
		ToTrainSelection();
		Click("Shop");
		Host.Run(2);
		Assert.True(Shown("ShopCanvas"));
		// NextStore slides the content to x -732 and PrevStore back to 254, each checked to one
		// decimal place; on the last page only PrevStore is found.
		Click("NextStore");
		Host.Run(1.5f);
		Assert.True(GameObject.Find("PrevStore") && !GameObject.Find("NextStore"));
		Assert.Equal(-732f, GameObject.Find("StoreContent").transform.localPosition.x, 1);
		Click("PrevStore");
		Host.Run(1.5f);
		Assert.Equal(254f, GameObject.Find("StoreContent").transform.localPosition.x, 1);
		// Paid purchases here grant the same as in the menu: 1000 coins, all levels unlocked.
		GoogleIAB.markPaidForTest(InAppPurchaseManager.allSkus[0]);
		Click("Buy1");
		Assert.Equal(1000, PlayerPrefs.GetInt(GlobalVariables.sTotalCoinsAvaliable));
		GoogleIAB.markPaidForTest(InAppPurchaseManager.allSkus[5]);
		Click("UnlockAllLevels");
		Assert.Equal(GlobalVariables.iTotalLevels, PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels));
		Click("MoreGames");
		Assert.Contains(Host.Log, l => l.Contains(gameConfigs.MoregameLink));
		Click("Close");
		Host.Run(2);
		Assert.False(Shown("ShopCanvas"));

		// A paid unlock of all trains writes ten ones, disables its own button, and makes the
		// locked train at index 2 playable.
		GoogleIAB.markPaidForTest(InAppPurchaseManager.allSkus[6]);
		Click("UnlockAllTrains");
		Assert.Equal("1111111111", PlayerPrefs.GetString(GlobalVariables.sTrainsUnlockedString));
		Assert.False(Usable("TrainSelectionCanvas/UnlockAllTrains"));
		Browse("Next");
		Browse("Next");
		Assert.True(Usable("Play"));
	}

	[Fact]
	public void PlayGoesToLevelSelectionAndBackToTheMenu()
	{
		Boot();
		ToTrainSelection();
		// Back leads to the menu; Play from train selection fades and then goes through the
		// loading scene to level selection.
		Click("Back");
		LevelPlay.Loads("MenuScene");
		Host.Run(1);
		ToTrainSelection();
		Click("Play");
		Assert.True(GameObject.Find("Fade"));
		Host.Run(0.6f);
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		LevelPlay.Loads("LevelSelection");
	}

	[Fact]
	public void Train2AsksForFacebookThenSharesOnceWhenUnlocked()
	{
		Boot();
		ToTrainSelection();
		// Index 1 is the Facebook train: before login it shows FConnect, an empty cost, and
		// neither Play nor Buy usable.
		Browse("Next");
		Assert.True(GameObject.Find("FConnect"));
		Assert.Equal(string.Empty, Text("Cost"));
		Assert.False(Usable("Play") || Usable("Buy"));
		Browse("Prev");
		Click("Back");
		LevelPlay.Loads("MenuScene");
		Host.Run(1);

		// After login the same train is unlocked and the share pop-up appears on the first visit
		// only; closing it and coming back shows it no more.
		FB.logInForTest(true);
		ToTrainSelection();
		Browse("Next");
		Host.Run(1);
		Assert.True(GameObject.Find("SharePopUp") && Shown("SharePopUp"));
		Assert.False(GameObject.Find("FConnect"));
		Assert.Equal("Selected", Text("Cost"));
		Click("closeShare");
		Assert.False(GameObject.Find("SharePopUp"));
		Browse("Prev");
		Browse("Next");
		Host.Run(1.5f);
		Assert.False(GameObject.Find("SharePopUp"));

		PlayerPrefs.SetInt(GlobalVariables.sTotalCoinsAvaliable, 300);
		// Reads the coin count again from PlayerPrefs into the label.
		TrainSelectionHandler.Instance.SetCoinAndClose();
		Assert.Equal("300", Text("Coins"));
	}

	[Fact]
	public void AnUnlockedLevelPlaysThroughTheLoadingPageALockedOneDoesNotAndBackReturns()
	{
		Boot();
		// With 3 stored, Level3 is usable and Level4 is not; clicking Level4 stays on level
		// selection even after 3 s.
		PlayerPrefs.SetInt(GlobalVariables.sTotalUnlockedLevels, 3);
		ToTrainSelection();
		Click("Play");
		LevelPlay.Loads("LevelSelection");
		Host.Step();
		Assert.True(Usable("Level3"));
		Assert.False(Usable("Level4"));
		Click("Level4");
		Host.Run(3);
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Click("Back");
		LevelPlay.Loads("TrainSelection");
		Host.Run(3);
		Click("Play");
		LevelPlay.Loads("LevelSelection");
		// An unlocked level goes straight to the loading scene, with its number and scene name
		// set.
		Click("Level3");
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		Assert.Equal(3, GlobalVariables.iCurrentLevel);
		Assert.Equal("Game_Level3", LevelSelectionHandler.PlayingTheme);
		LevelPlay.Loads("Game_Level3");
	}

	// where the start places them: the menu's wheels turn, its buttons shrink while pressed; a touch on the train
	// model bounces it, and a moving one drags the first train about; the turntable turns
	[Fact]
	public void SmallComponentsAnswerTheirHostCalls()
	{
		Boot();
		Image train = GameObject.Find("Train1").GetComponent<Image>();
		// Train1 fades in: alpha starts below 1 and reaches 1 within 2 s.
		Assert.True(train.color.a < 1);
		Host.Run(2);
		Assert.Equal(1f, train.color.a);
		Transform wheel = GameObject.Find("Wheel1").transform;
		float x = wheel.localPosition.x, turned = wheel.localEulerAngles.z;
		float y = GameObject.Find("Play").transform.localPosition.y;
		// The wheel moves away and comes back to its x within about 3 s, ending rotated, while
		// Play's height is unchanged.
		LevelPlay.Do("call MenuHolder reversanim");
		Host.Run(0.9f);
		Assert.NotEqual(x, wheel.localPosition.x, 0);
		Host.Run(2);
		Assert.Equal(x, wheel.localPosition.x, 1);
		Assert.Equal(y, GameObject.Find("Play").transform.localPosition.y, 1);
		Assert.NotEqual(turned, wheel.localEulerAngles.z, 0);

		Transform play = GameObject.Find("Play").transform;
		// A press logs pointer up and shrinks the button below full size; it is back to 1 within
		// 0.3 s.
		LevelPlay.Do("click Play");
		Assert.Contains("pointer up", Host.Log);
		Assert.InRange(play.localScale.x, 0.8f, 0.99f);
		Host.Run(0.3f);
		Assert.Equal(1f, play.localScale.x, 2);

		LevelPlay.Loads("TrainSelection");
		Camera cam = Camera.main;
		Transform model = GameObject.Find("Train1").transform;
		// The touch shrinks the model and drags it so its screen point lands on 740, 400; the
		// scale is back to 1 within 0.6 s.
		LevelPlay.Do("touch Train1 740 400 0.1");
		Assert.InRange(model.localScale.x, 0.8f, 0.99f);
		Vector3 seen = cam.WorldToScreenPoint(model.position);
		Assert.Equal(740f, seen.x, 0);
		Assert.Equal(400f, seen.y, 0);
		Host.Run(0.6f);
		Assert.Equal(1f, model.localScale.x, 2);

		Transform turntable = GameObject.Find("CenterRotatingBase").transform;
		float angle = turntable.localEulerAngles.y;
		Host.Run(1);
		// 10 degrees in one second. DeltaAngle takes the shortest difference, so a turn from 355
		// to 5 also counts as 10.
		Assert.Equal(10, Mathf.DeltaAngle(angle, turntable.localEulerAngles.y), 0);
	}

	// the start presses only what a player sees and may use; the BUY text comes back after train 2
	[Fact]
	public void Start_PressesOnlyShownUsableButtons_BuyTextBackAfterTrain2()
	{
		Boot();
		// 30000 coins at index 1, where Buy is not usable, so that Do click is not pressed and the
		// coins stay the same.
		PlayerPrefs.SetInt(GlobalVariables.sTotalCoinsAvaliable, 30000);
		GlobalVariables.i_CurrentTrainSelected = 1;
		ToTrainSelection();
		LevelPlay.Do("click Buy");
		Assert.Equal(30000, PlayerPrefs.GetInt(GlobalVariables.sTotalCoinsAvaliable));
		LevelPlay.Do("click Next");
		Host.Run(8);
		Assert.Equal(2, GlobalVariables.i_CurrentTrainSelected);
		Assert.True(GameObject.Find("BuyText").GetComponent<Text>().enabled);
		// Two Buy presses at index 2 charge once, 30000 - 10000 = 20000, because after the first
		// the train is unlocked.
		LevelPlay.Do("click Buy");
		LevelPlay.Do("click Buy");
		Assert.Equal(20000, PlayerPrefs.GetInt(GlobalVariables.sTotalCoinsAvaliable));
		Assert.Equal("1010000000", PlayerPrefs.GetString(GlobalVariables.sTrainsUnlockedString));
		// The back key from train selection reaches the loading scene after 0.6 s.
		LevelPlay.Do("click UnityBackButton");
		Host.Run(0.6f);
		Assert.Equal("LoadingScene", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingPage_NoSceneNameLoadsNothingAndEachPageShowsTheNextFact()
	{
		Boot();
		// With no scene name set, the page stays put and the bar stays at 0 after 4 s.
		Application.LoadLevel("LoadingScene");
		Host.Step();
		string first = Text("FactText");
		Host.Run(4);
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		Assert.Equal(0f, GameObject.Find("ProgressBar").GetComponent<Image>().fillAmount);
		Application.LoadLevel("LoadingScene");
		Host.Step();
		string[] facts = Object.FindObjectOfType<LoadingPage>().Facts;
		// Each load shows the fact after the last one shown, wrapping by modulo: after the last
		// fact comes index 0.
		Assert.Equal(facts[(System.Array.IndexOf(facts, first) + 1) % facts.Length], Text("FactText"));
	}

	[Fact]
	public void Trains_CountAndUnlockStringAgreeOnEntry()
	{
		Boot();
		Application.LoadLevel("TrainSelection");
		Host.Run(1.5f);
		// On entry with nothing stored, only the first train is unlocked.
		Assert.Equal("1000000000", PlayerPrefs.GetString(GlobalVariables.sTrainsUnlockedString));
		Boot();
		// A count of 10 rewrites the string to all ones at load time, and an all-ones string sets
		// the count to 10; either way the unlock-all button is disabled.
		PlayerPrefs.SetInt(GlobalVariables.sTotalTrainsUnlocked, 10);
		Application.LoadLevel("TrainSelection");
		Assert.Equal("1111111111", PlayerPrefs.GetString(GlobalVariables.sTrainsUnlockedString));
		Boot();
		PlayerPrefs.SetString(GlobalVariables.sTrainsUnlockedString, "1111111111");
		Application.LoadLevel("TrainSelection");
		Assert.Equal(10, PlayerPrefs.GetInt(GlobalVariables.sTotalTrainsUnlocked));
		Host.Run(1.5f);
		Assert.False(Usable("TrainSelectionCanvas/UnlockAllTrains"));
	}

	[Fact]
	public void LockedTrain_NeitherPlaysNorSellsForTooFewCoinsAndUnpaidUnlockGrantsNothing()
	{
		Boot();
		// 9999 is one coin short of index 2's 10,000. Play stays on train selection, and neither
		// the unpaid unlock nor Buy changes the string or the coins.
		PlayerPrefs.SetInt(GlobalVariables.sTotalCoinsAvaliable, 9999);
		GlobalVariables.i_CurrentTrainSelected = 2;
		ToTrainSelection();
		Click("Play");
		Host.Run(1);
		Assert.Equal("TrainSelection", Application.loadedLevelName);
		Click("UnlockAllTrains");
		Click("Buy");
		Assert.Equal("1000000000", PlayerPrefs.GetString(GlobalVariables.sTrainsUnlockedString));
		Assert.Equal(9999, PlayerPrefs.GetInt(GlobalVariables.sTotalCoinsAvaliable));
		Host.Run(2);
		// Within 2 s of these clicks the shop is shown, with the state set to Store.
		Assert.True(Shown("ShopCanvas"));
		Assert.Equal(eMENU_STATE.Store, GlobalVariables.mMenuState);
	}

	[Fact]
	public void Browsing_ClampsAtTheFirstAndLastTrain()
	{
		Boot();
		ToTrainSelection();
		// Prev is not usable at index 0 and a direct click still keeps 0.
		Assert.False(Usable("Prev"));
		Click("Prev");
		Assert.Equal(0, GlobalVariables.i_CurrentTrainSelected);
		Boot();
		// There are ten trains, indices 0 to 9. Index 9 shows its cost as "1,50,000", Next is not
		// usable there, and a click keeps 9.
		GlobalVariables.i_CurrentTrainSelected = 8;
		ToTrainSelection();
		Browse("Next");
		Assert.Equal(new[] { "Classic Trot", "1,50,000" }, new[] { Text("Name"), Text("Cost") });
		Assert.False(Usable("Next"));
		Click("Next");
		Assert.Equal(9, GlobalVariables.i_CurrentTrainSelected);
	}

	[Fact]
	public void Levels_WithNothingStoredLevel1IsStillOpen()
	{
		Boot();
		Application.LoadLevel("LevelSelection");
		Host.Step();
		// With no count stored, Level1 is still usable and Level2 is not.
		Assert.True(Usable("Level1"));
		Assert.False(Usable("Level2"));
		Click("Level1");
		Assert.Equal("Game_Level1", GlobalVariables.sSceneToBeLoaded);
	}
}
