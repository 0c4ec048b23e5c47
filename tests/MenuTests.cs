// The menu, its store and the services, through the scenes the start builds.
using System.Linq;
using Parse;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests share static state (PlayerPrefs, GlobalVariables, Host.Log, the loaded scene), which
/// is why the assembly attribute turns off parallel runs. Each test begins with LevelPlay.Boot,
/// directly or through Menu, and expects a fresh start: the store test, for one, expects 0 coins
/// before its first paid purchase.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// Prefix of the log lines for calls into the Android jar class; tests append the called method
	/// and its arguments, as in Jar + "promoCodeDialog()".
	/// </summary>
	const string Jar = "Android: " + gameConfigs.jarClass + ".";

	// the menu after its intro: clicks work
	static MenuPageHandler Menu()
	{
		LevelPlay.Boot();
		// Waiting 0.7 s gets past the intro. The start test shows why: a Settings click made right
		// after Boot still leaves the state at Menu.
		Host.Run(0.7f);
		return MenuPageHandler.Instance;
	}

	/// <summary>
	/// Calls the handler directly, so a click reaches it whether or not the button is shown. The
	/// optional wait gives page animations time to finish before the asserts.
	/// </summary>
	static void Click(string name, float wait = 0f)
	{
		MenuPageHandler.Instance.OnButtonClick(name);
		// One step lets frame-driven effects of the click take place before Run adds any extra
		// time.
		Host.Step();
		Host.Run(wait);
	}

	/// <summary>
	/// Exact match against one whole log line, not a substring.
	/// </summary>
	static bool Logged(string line) { return Host.Log.Contains(line); }
	/// <summary>
	/// Screen() is one text with entries such as "Play: image Play, button". "Sounds:" matches any
	/// entry named Sounds, while "Play: " with its space does not match "PlayOn: image".
	/// </summary>
	static bool Seen(string part) { return Host.Screen().Contains(part); }
	/// <summary>
	/// Unity's GetInt gives 0 for a key never set, so this reads 0 before any purchase.
	/// </summary>
	static int Coins { get { return PlayerPrefs.GetInt(GlobalVariables.sTotalCoinsAvaliable); } }
	/// <summary>
	/// Find returns null for a missing or inactive object, so this throws for them instead of
	/// returning a name.
	/// </summary>
	static string Sprite(string name) { return GameObject.Find(name).GetComponent<Image>().sprite.name; }
	/// <summary>
	/// Keeps log order, so the Assert.Equal calls that use it check the order of unlocks as well as
	/// which ones happened.
	/// </summary>
	static string[] Unlocked() { return Host.Log.Where(l => l.StartsWith("PlayGameServices.unlockAchievement")).ToArray(); }

	[Fact]
	public void Start_LoadsConfig_PlaysIntro_AsksPopUpAd_ShowsStates_TakesClicksAfterIntro()
	{
		LevelPlay.Boot();
		Assert.Equal("MenuScene", Application.loadedLevelName);
		// An iTween on the title means its intro animation is running.
		Assert.NotNull(GameObject.Find("Title").GetComponent<iTween>());
		Assert.True(Logged("Chartboost.showInterstitial(Default)"));
		Assert.Equal("Sound_On", Sprite("Sounds"));
		// A click during the intro: the holder is active, but 0.6 s later the state is still Menu,
		// not Settings.
		Click("Settings");
		Assert.True(GameObject.Find("MenuHolder").activeSelf);
		Host.Run(0.6f);
		Assert.Equal(eMENU_STATE.Menu, GlobalVariables.mMenuState);
		Assert.Contains("Play: image Play, button", Host.Screen());
		// Without a sign-in, the sign-in button's sprite shows the off state a few seconds after
		// start.
		Host.Run(3f);
		Assert.Equal("SignIn_Off", Sprite("SignIn"));
	}

	[Fact]
	public void Settings_SoundsToggles_CreditsHideThePage_PromoAsksTheDialog_MenuCloses()
	{
		Menu();
		Click("Settings", 1.3f);
		Assert.Equal(eMENU_STATE.Settings, GlobalVariables.mMenuState);
		Assert.Contains("Sounds: image Sound_On, button", Host.Screen());
		// A stored 1 shows Sound_Off and a stored 0 shows Sound_On, so 1 means sound is off; each
		// click flips the value.
		Click("Sounds");
		Assert.Equal(1, PlayerPrefs.GetInt(GlobalVariables.sSoundsString));
		Assert.Contains("Sounds: image Sound_Off, button", Host.Screen());
		Click("Sounds");
		Assert.Equal(0, PlayerPrefs.GetInt(GlobalVariables.sSoundsString));
		Click("Promo");
		Assert.True(Logged(Jar + "promoCodeDialog()"));
		// Credits hides both the settings background and the Promo entry.
		Click("Credits", 0.8f);
		Assert.False(Seen("SettingsBG"));
		Assert.False(Seen("Promo: image"));
		Click("Menu", 1f);
		Assert.Equal(eMENU_STATE.Menu, GlobalVariables.mMenuState);
		Assert.False(Seen("Sounds:"));
		Assert.True(Seen("Play:"));
	}

	[Fact]
	public void Store_OpensPages_UnpaidGrantsNothing_PaidAddsCoinsOrUnlocks_CloseReturns()
	{
		MenuPageHandler menu = Menu();
		Click("Store", 1.1f);
		Assert.Equal(eMENU_STATE.Store, GlobalVariables.mMenuState);
		Assert.True(Seen("Buy1: image Buy1, button"));
		// Page buttons: Prev is hidden on the first page, Next is hidden on the last, and
		// NextStore then PrevStore returns to the first.
		Assert.False(menu.prev_btn.activeSelf);
		Click("NextStore");
		Assert.True(menu.prev_btn.activeSelf);
		Assert.False(menu.Next_btn.activeSelf);
		Click("PrevStore");
		Assert.False(menu.prev_btn.activeSelf);
		int[] coins = { 1000, 5000, 10000, 20000, 50000 };
		int total = 0;
		// Buy(i+1) maps to allSkus[i]. An unpaid click leaves the total unchanged and a paid one
		// adds coins[i]. Trace: 0, 1000, 6000, 16000, 36000, 86000.
		for (int i = 0; i < coins.Length; i++)
		{
			Click("Buy" + (i + 1));
			Assert.Equal(total, Coins);
			GoogleIAB.markPaidForTest(InAppPurchaseManager.allSkus[i]);
			Click("Buy" + (i + 1));
			total += coins[i];
			Assert.Equal(total, Coins);
		}
		// allSkus[5] and allSkus[6] unlock all levels and all trains; unpaid clicks leave both
		// counts at 0.
		Click("UnlockAllLevels");
		Click("UnlockAllTrains");
		Assert.Equal(0, PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels));
		Assert.Equal(0, PlayerPrefs.GetInt(GlobalVariables.sTotalTrainsUnlocked));
		GoogleIAB.markPaidForTest(InAppPurchaseManager.allSkus[5]);
		GoogleIAB.markPaidForTest(InAppPurchaseManager.allSkus[6]);
		Click("UnlockAllLevels");
		Click("UnlockAllTrains");
		Assert.Equal(GlobalVariables.iTotalLevels, PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels));
		Assert.Equal(GlobalVariables.iTotalTrainsAvalaiable, PlayerPrefs.GetInt(GlobalVariables.sTotalTrainsUnlocked));
		Click("Close", 1f);
		Assert.Equal(eMENU_STATE.Menu, GlobalVariables.mMenuState);
		Assert.False(Seen("Buy1:"));
	}

	[Fact]
	public void ExitPopUp_BackOpens_ImageOpensItsLink_PlayOnCloses_ExitQuits()
	{
		Menu();
		GameObject handler = GameObject.Find("MenuPageHandler");
		// Outside the exit pop-up an image click opens no link; inside it, the same message opens
		// the exit link.
		handler.SendMessage("menuImageClick");
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("OpenURL"));
		Click("UnityBackButton", 1.1f);
		Assert.Equal(eMENU_STATE.ExitPopUp, GlobalVariables.mMenuState);
		Assert.True(Seen("PlayOn: image PlayOn, button"));
		// "Play: " with a space, so the PlayOn entry does not count as the Play button.
		Assert.False(Seen("Play: "));
		handler.SendMessage("menuImageClick");
		Assert.True(Logged("OpenURL: http://games-portal.example/exitgame"));
		Click("PlayOn", 0.5f);
		Assert.Equal(eMENU_STATE.Menu, GlobalVariables.mMenuState);
		Assert.False(Seen("PlayOn:"));
		Assert.True(Seen("Play: "));
		Assert.False(Logged("Quit"));
		Click("UnityBackButton", 1.1f);
		// Clearing the log means the Quit found next can only come from the Exit click.
		Host.Log.Clear();
		Click("Exit");
		Assert.True(Logged("Quit"));
	}

	[Fact]
	public void MenuButtons_ReachTheirServices()
	{
		Menu();
		Click("MoreGames");
		Assert.True(Logged("OpenURL: " + gameConfigs.MoregameLink));
		Click("RemoveAds");
		Assert.True(Logged("GoogleIAB.purchaseProduct(" + InAppPurchaseManager.noAdsSku + ")"));
		Click("SignIn");
		// Exactly one authenticate call in the whole log, so neither start nor the menu's intro
		// authenticates on its own.
		Assert.Single(Host.Log, l => l == "PlayGameServices.authenticate");
		// Signed in, Leaderboard and Achievement show at once. The sign-out test shows that signed
		// out they only fail.
		PlayGameServices.signInForTest("player");
		Click("Leaderboard");
		Assert.True(Logged("PlayGameServices.showLeaderboard(" + GSConfig.LeaderBoardID + ")"));
		Click("Achievement");
		Assert.True(Logged("PlayGameServices.showAchievements"));
		Click("share_btn");
		Assert.Contains("FB.Feed(market://details?id=" + gameConfigs.gamePackageID + ")", Host.Log);
	}

	[Fact]
	public void Play_FadesThenLoadingPageThenTrainSelection()
	{
		Menu();
		Click("Play");
		// The fade runs first; the loading scene comes 0.6 s later, train selection about 3 s
		// after that, and by then the loading wheel is gone.
		Assert.True(GameObject.Find("Fade").activeSelf);
		Host.Run(0.6f);
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		Assert.True(GameObject.Find("LoadingWheel").activeSelf);
		Host.Run(3f);
		Assert.Equal("TrainSelection", Application.loadedLevelName);
		Host.Run(2f);
		Assert.Null(GameObject.Find("LoadingWheel"));
	}

	[Fact]
	public void Billing_InventoryAfter5s_StoresEachPrice_AFailedPurchaseAsksAgain()
	{
		LevelPlay.Boot();
		Assert.True(Logged("GoogleIAB.init"));
		// At 4.9 s no inventory query has been made; by 5.1 s it has, and the price of allSkus[6]
		// is stored under that sku as a PlayerPrefs key.
		Host.Run(4.9f);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("GoogleIAB.queryInventory"));
		Host.Run(0.2f);
		Assert.True(PlayerPrefs.HasKey(InAppPurchaseManager.allSkus[6]));
		Host.Log.Clear();
		// An unpaid purchase fails with response 1, and the failure triggers another inventory
		// query.
		GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[3]);
		Assert.True(Logged("purchaseFailedEvent: not paid: " + InAppPurchaseManager.allSkus[3] + ", response: 1"));
		Assert.Contains(Host.Log, l => l.StartsWith("GoogleIAB.queryInventory"));
	}

	// a purchase asked through ExternalInterfaceHandler answers its callback only when paid
	[Fact]
	public void HandlerPurchase_RemoveAds_GrantsOnlyWhenPaid_AndTheShopHidesIt()
	{
		MenuPageHandler menu = Menu();
		Click("RemoveAds");
		// Unpaid, the flag stays "false" and the button stays enabled; paid, it becomes "Success"
		// and the button is disabled.
		Assert.Equal("false", PlayerPrefs.GetString(gameConfigs.NoAdsDone));
		Assert.True(menu._NoAdsBtn.enabled);
		GoogleIAB.markPaidForTest(InAppPurchaseManager.noAdsSku);
		Click("RemoveAds");
		Assert.Equal("Success", PlayerPrefs.GetString(gameConfigs.NoAdsDone));
		Assert.False(menu._NoAdsBtn.enabled);
		Click("Store", 1.1f);
		// Once ads are removed the store leaves out the NoAds entry but keeps the others.
		Assert.False(Seen("NoAds:"));
		Assert.True(Seen("UnlockAllTrains:"));
	}

	[Fact]
	public void Achievements_FollowUnlockedLevelsAndStars_CollectedCountIsSaved()
	{
		LevelPlay.Boot();
		// Boot saves an 18-entry collected-count array.
		Assert.Equal(18, PlayerPrefsX.GetIntArray("objCollectedCount").Length);
		PlayerPrefs.SetInt(GlobalVariables.sTotalUnlockedLevels, 5);
		PlayerPrefs.SetInt(GlobalVariables.sTotalStarsGained, 18);
		GSConfig.CheckAchievments();
		// With 5 unlocked levels and 18 stars, exactly these four achievements unlock, in this
		// order, each with a True flag.
		Assert.Equal(new[] { GSConfig.ACH_1, GSConfig.ACH_2, GSConfig.ACH_8, GSConfig.ACH_9 }.Select(a => "PlayGameServices.unlockAchievement(" + a + ", True)"), Unlocked());
	}

	[Fact]
	public void AllTrainsAchievement_OnlyWhenEveryTrainIsUnlocked()
	{
		LevelPlay.Boot();
		// One train short unlocks nothing; the full count unlocks ACH_11 alone.
		PlayerPrefs.SetInt(GlobalVariables.sTotalTrainsUnlocked, GlobalVariables.iTotalTrainsAvalaiable - 1);
		AchievementsHandler.Instance.CheckForAchievements(eACHIEVEMENTSTAG.Unlock_AllTrains);
		Assert.Empty(Unlocked());
		PlayerPrefs.SetInt(GlobalVariables.sTotalTrainsUnlocked, GlobalVariables.iTotalTrainsAvalaiable);
		AchievementsHandler.Instance.CheckForAchievements(eACHIEVEMENTSTAG.Unlock_AllTrains);
		Assert.Equal(new[] { "PlayGameServices.unlockAchievement(" + GSConfig.ACH_11 + ", True)" }, Unlocked());
	}

	[Fact]
	public void PlayGamesSignIn_StoresTheKeyAndShowsSignedIn()
	{
		Menu();
		PlayGameServices.signInForTest("player");
		Assert.Equal("player", PlayerPrefs.GetString(GameConfigs2015.PGS_KEY));
		Assert.True(GameConfigs2015.CSignIn);
		Assert.Equal("SignIn_On", Sprite("SignIn"));
	}

	[Fact]
	public void PlayGamesSignOutAndFailure_ClearTheSignIn_AndThePendingShows()
	{
		Menu();
		PlayGameServices.signInForTest("player");
		// Signing out removes the stored key, clears the flag and returns the sprite to off.
		PlayGameServices.signOut();
		Assert.False(PlayerPrefs.HasKey(GameConfigs2015.PGS_KEY));
		Assert.False(GameConfigs2015.CSignIn);
		Assert.Equal("SignIn_Off", Sprite("SignIn"));
		// Both clicks while signed out fail authentication, leave no show pending for a later
		// sign-in, and show nothing.
		Click("Leaderboard");
		Click("Achievement");
		Assert.True(Logged("devlog Authentication failed because of : not signed in"));
		Assert.False(GameConfigs2015.ShowLeaderBoardsOnSignIn || GameConfigs2015.ShowAchievementsOnSignIn);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("PlayGameServices.show"));
	}

	[Fact]
	public void AndroidMessages_PromoCode_Referrer_Email_Rate()
	{
		LevelPlay.Boot();
		GameObject gc = GameObject.Find("GameConfigs2015");
		// A valid code adds 275 coins to the 0 after Boot and shows a toast through the jar.
		gc.SendMessage("onPromoCode", "yes");
		Assert.Equal(275, Coins);
		Assert.True(Logged(Jar + "jarToast(Successfully Promo Code activated..!)"));
		// The referrer is stored under "sentref", and one step later its send to the server is
		// logged as failed.
		gc.SendMessage("myreferrer", "com.other.game_banner");
		Assert.Equal("com.other.game_banner", PlayerPrefs.GetString("sentref"));
		Host.Step();
		Assert.Contains(Host.Log, l => l.StartsWith("devlog Error at referrer to server.."));
		gc.SendMessage("OnEmail", "player@mail.example");
		Assert.True(Logged("devlog got email and sending =player@mail.example"));
		// A rate answer stores the string "true" under "rated".
		gc.SendMessage("OnRateClicked", "yes");
		Assert.Equal("true", PlayerPrefs.GetString("rated"));
	}

	[Fact]
	public void PromoCode_WorksOnce_UsedAgainOrInvalidAddsNothing()
	{
		LevelPlay.Boot();
		GameObject gc = GameObject.Find("GameConfigs2015");
		gc.SendMessage("onPromoCode", "yes");
		// Only the first use pays: the repeat and the invalid code each show their own toast and
		// add nothing, so the coins stay at 275.
		gc.SendMessage("onPromoCode", "yes");
		Assert.True(Logged(Jar + "jarToast(Promo Code already used..!)"));
		gc.SendMessage("onPromoCode", "nope");
		Assert.True(Logged(Jar + "jarToast(Promo Code Invalid..!)"));
		Assert.Equal(275, Coins);
	}

	[Fact]
	public void MoreGamesFromTheConfig_NewGameOffer_Analytics()
	{
		LevelPlay.Boot();
		// One step after Boot the config has been read: the more-games link and image, the
		// free-game picture, rate levels, and the new-game offer, whose install state is asked of
		// the jar.
		Host.Step();
		Assert.Equal(new[] { "market://details?id=com.example.moregame" }, GameConfigs2015.allMoregamesLinkData);
		Assert.True(GameConfigs2015.MoreGameImages.ContainsKey("data/images/moregame.jpg"));
		Assert.NotNull(GameConfigs2015.FreeDownloaadGamePic);
		Assert.Contains(9, GameConfigs2015.RateLevels_ex);
		Assert.True(Logged(Jar + "isGameInstalled(com.example.newgame)"));
		Assert.Equal("com.example.newgame", GameConfigs2015.currenGame);
		Assert.NotNull(GameConfigs2015.newGamePic);
		// Saved before the reload, this object gains an NU field after the menu scene loads.
		// SpinUntil polls for up to 2000 ms because the field arrives asynchronously.
		ParseObject others = new ParseObject("Quits");
		others["isOther"] = true;
		others.SaveAsync();
		Application.LoadLevel("MenuScene");
		Host.Step();
		Assert.True(System.Threading.SpinWait.SpinUntil(() => others.ContainsKey("NU"), 2000));
		GameConfigs2015.downLoadNewGame();
		// The store link carries a referrer naming the lives reward; claiming before the game is
		// installed fails with a toast.
		Assert.True(Logged("OpenURL: market://details?id=com.example.newgame&referrer=TrainSim2016_2lives"));
		Assert.False(GameConfigs2015.cliamNow());
		Assert.True(Logged(Jar + "jarToast(Install Game to claim Lives.)"));
		// a failed image download is tried again after a pause, not at once
		string img = GameConfigs2015.DownLoadFreegameImg;
		// Trace: a bad path at 0 s, the good path restored at 1 s, still null at 2 s, loaded by 6
		// s. The retry waits past the first second.
		GameConfigs2015.FreeDownloaadGamePic = null;
		GameConfigs2015.DownLoadFreegameImg = "data/images/none.png";
		GameConfigs2015.mee.StartCoroutine(GameConfigs2015.DownloadGameImage());
		Host.Run(1f);
		GameConfigs2015.DownLoadFreegameImg = img;
		Host.Run(1f);
		Assert.Null(GameConfigs2015.FreeDownloaadGamePic);
		Host.Run(4f);
		Assert.NotNull(GameConfigs2015.FreeDownloaadGamePic);
	}

	[Fact]
	public void ExitPageImage_LoadsTheConfigImage_OpensItsLinks_ShowsAndHides()
	{
		LevelPlay.Boot();
		Host.Step();
		ExitPageImage page = ExitPageImage.obj;
		// The exit page's image is set from the config image as soon as the config is read.
		Assert.NotNull(page.img.overrideSprite);
		page.AfterClick();
		Assert.True(Logged("OpenURL: http://games-portal.example/exitgame"));
		page.moregamesTarget();
		Assert.True(Logged("OpenURL: market://details?id=com.example.moregame"));
		page.showMoreGames();
		Assert.True(Seen("MoreGame1: image"));
		// Show hides the more-games pop-up opened just before.
		page.Show();
		Assert.False(page.moregamesPop.activeSelf);
		// ExitNo enables the menu canvas again within 0.3 s.
		page.ExitNo();
		Host.Run(0.3f);
		Assert.True(GameObject.Find("MenuPageHandler").GetComponent<Canvas>().enabled);
		// hidden again in a new scene: only that scene's canvases are kept
		Application.LoadLevel("MenuScene");
		Host.Step();
		page.Hide();
		// Unity's == null is true for destroyed objects, so this finds no canvas left over from
		// the unloaded scene.
		Assert.DoesNotContain(page._canvas, c => c == null);
		page.ExitYes();
		Assert.True(Logged("Quit"));
	}

	[Fact]
	public void Chartboost_CachesOnStart_ShowsOnRequest_OnlyWithAChartboostObject()
	{
		LevelPlay.Boot();
		// An interstitial is cached at start; a full-screen request later shows it.
		Assert.True(Logged("Chartboost.cacheInterstitial(Default)"));
		Host.Log.Clear();
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowFullScreenAds);
		Assert.True(Logged("Chartboost.showInterstitial(Default)"));
		// Without the Chartboost object, a pop-up ad request logs nothing at all.
		Object.Destroy(GameObject.Find("Chartboost"));
		Host.Log.Clear();
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowPopUpAds);
		Assert.Empty(Host.Log);
	}

	// the sounds the level calls, silent while sound is off
	[Fact]
	public void Sounds_PlayWhileOn_SoundOffStopsAndSilencesThem()
	{
		LevelPlay.Boot();
		SoundController sound = SoundController.Instance;
		sound.TrainFastSound();
		Assert.True(sound._TrainFast.isPlaying);
		// Starting the slow sound stops the fast one, so only one train sound plays at a time.
		sound.TrainSlowSound();
		Assert.False(sound._TrainFast.isPlaying);
		Assert.True(sound._TrainSlow.isPlaying);
		// The first toggle turns sound off: the playing sound stops, and later crane and
		// level-complete calls stay silent until the second toggle turns it back on.
		sound.ChangeSoundState();
		Assert.False(sound._TrainSlow.isPlaying);
		sound.StartCraneSound();
		sound.PlayLevelComplete();
		Assert.False(sound._CraneStart.isPlaying || sound._LevelComplete.isPlaying);
		sound.ChangeSoundState();
		sound.StartCraneIdle(true);
		Assert.True(sound._CraneIdle.isPlaying);
	}
}
