// The scenes "Boot" (the objects kept across scenes) and "MenuScene" (the menu, its settings, store and exit pop-up).
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// Registers two builders with Host: Boot builds the shared services and exit pages and then asks
/// for "MenuScene", and Menu builds that scene. Program.Boot loads "Boot" first, so one start runs
/// both builders in that order.
/// </summary>
public static class MenuScenes
{
	public static void Register()
	{
		Host.RegisterScene("Boot", Boot);
		Host.RegisterScene("MenuScene", Menu);
	}

	static void Boot()
	{
		GameObject loader = Panel("AsyncLevelLoading");
		// The wheel starts hidden, and this same AsyncLevelLoadingAnim instance becomes
		// gameConfigs' _AsyncLoader on the next line, so the two share it.
		AsyncLevelLoadingAnim wheel = loader.AddComponent<AsyncLevelLoadingAnim>();
		wheel.wheel = Picture("LoadingWheel", loader).gameObject;
		wheel.wheel.SetActive(false);

		Add<gameConfigs>("gameConfigs")._AsyncLoader = wheel;
		// Index 0 is the "SignIn_Off" sprite and index 1 is "SignIn_On".
		Add<GameConfigs2015>("GameConfigs2015")._GPGSSpr = Blanks("SignIn_Off", "SignIn_On");

		SoundController sound = Add<SoundController>("SoundController");
		// Each name N gets a child "NSound" AudioSource, stored by reflection in the
		// SoundController field "_N". For example, "CraneIdle" fills "_CraneIdle". If a name has
		// no matching field, Set finds none and throws on the null field.
		foreach (string s in new[] { "ButtonClick", "LevelComplete", "LevelFailed", "TrainCrowd", "TrainFast", "TrainSlow", "TrainIdle", "CraneStart", "CraneIdle" })
			Set(sound, "_" + s, Add<AudioSource>(s + "Sound", sound.gameObject));

		// billing and ads: kept with the handler that routes to them
		ExternalInterfaceHandler ext = Add<ExternalInterfaceHandler>("ExternalInterfaceHandler");
		ext.gameObject.AddComponent<InAppPurchaseManager>();
		ext._CBMessages = ext.gameObject.AddComponent<CBMessages>();
		// Add with a parent makes "Chartboost" a child object of the handler. The purchase manager
		// and CBMessages, by contrast, sit on the handler's own object.
		Add<ChartboostSDK.Chartboost>("Chartboost", ext.gameObject);

		// Play Games services
		Go("AdsManager", null, typeof(AdsManager), typeof(AdManger_Int), typeof(AchievementsHandler), typeof(GSConfig));
		Add<FBLoginButton>("FBLoginButton");

		GameObject exit = Panel("ExitPageImage");
		ExitPageImage page = exit.AddComponent<ExitPageImage>();
		page.exitPop = Go("exitPop", exit);
		page.img = Picture("ExitGameImage", page.exitPop);
		page.img2 = Picture("ExitGameImage2", page.exitPop);
		// The menu exit pop-up and the in-game one each get their own ExitYes and ExitNo, bound to
		// the same two methods. Because the names repeat, a click by name depends on which pop-up
		// is shown.
		Press("ExitYes", page.exitPop).onClick.AddListener(page.ExitYes);
		Press("ExitNo", page.exitPop).onClick.AddListener(page.ExitNo);
		page.ingameExitPop = Go("ingameExitPop", exit);
		Press("ExitYes", page.ingameExitPop).onClick.AddListener(page.ExitYes);
		Press("ExitNo", page.ingameExitPop).onClick.AddListener(page.ExitNo);
		page.moregamesPop = Go("moregamesPop", exit);
		page.mgImg1 = Picture("MoreGame1", page.moregamesPop);
		page.mgImg2 = Picture("MoreGame2", page.moregamesPop);
		page._canvas = new System.Collections.Generic.List<Canvas>();
		// All three groups start inactive, so nothing of the exit page shows until something
		// activates them.
		page.exitPop.SetActive(false);
		page.ingameExitPop.SetActive(false);
		page.moregamesPop.SetActive(false);

		// This comes last so that every Boot object exists before the menu is requested.
		Application.LoadLevel("MenuScene");
	}

	static void Menu()
	{
		MenuPageCamera cam = Add<MenuPageCamera>("Main Camera");
		cam.gameObject.AddComponent<Camera>();
		// Index 0 is the menu view at the origin. Index 1 is the store view, moved to y -10.
		cam._Views = new[] { Go("MenuView").transform, Go("StoreView").transform };
		cam._Views[1].position = new Vector3(0, -10, 0);
		cam._Fade = Picture("Fade", Panel("FadeCanvas")).gameObject;
		cam._Fade.SetActive(false);

		GameObject canvas = Panel("MenuPageHandler");
		MenuPageHandler menu = canvas.AddComponent<MenuPageHandler>();
		menu._cameraScr = cam;

		// the menu, its buttons coming in with MenupageAnim
		menu.MenuHolder = Go("MenuHolder", canvas);
		MenupageAnim anim = menu.MenuHolder.AddComponent<MenupageAnim>();
		anim.Title = Picture("Title", menu.MenuHolder).gameObject;
		anim.Title2 = Picture("Title2", menu.MenuHolder).gameObject;
		anim.Strip = Picture("Strip", menu.MenuHolder).gameObject;
		anim.Frame = Picture("Frame", menu.MenuHolder).gameObject;
		anim.Trains = new[] { Picture("Train1", menu.MenuHolder).gameObject, Picture("Train2", menu.MenuHolder).gameObject };
		anim.wheels = new[] { Picture("Wheel1", menu.MenuHolder).gameObject, Picture("Wheel2", menu.MenuHolder).gameObject };
		anim.Stars = new[] { Picture("Star1", menu.MenuHolder).gameObject, Picture("Star2", menu.MenuHolder).gameObject, Picture("Star3", menu.MenuHolder).gameObject };
		anim.buttons = Buttons(menu.MenuHolder, "Play", "Settings", "Store");
		anim.lastbtns = Buttons(menu.MenuHolder, "MoreGames", "RemoveAds", "SignIn", "Leaderboard", "Achievement", "share_btn");
		// the wheels turn while the menu is up; the buttons shrink while pressed
		foreach (GameObject w in anim.wheels)
		{
			rotateComponent spin = w.AddComponent<rotateComponent>();
			spin.zz = -1f;
			spin.speed = 180f;
		}
		// Concat joins both arrays, so all nine menu buttons get the click animation.
		foreach (GameObject b in anim.buttons.Concat(anim.lastbtns))
			b.AddComponent<UIButtonClickAnimation>();
		menu._NoAdsBtn = anim.lastbtns[1].GetComponent<Image>();
		menu._GPGSSignInBtn = anim.lastbtns[2].GetComponent<Image>();
		// The handler has its own off/on sign-in sprite pair, separate from the one
		// GameConfigs2015 got in Boot.
		menu._GPGSSpr = Blanks("SignIn_Off", "SignIn_On");

		// settings: Sounds, Credits, Promo, MoreGames, Menu (close)
		GameObject settings = Panel("SettingsPage", canvas, false);
		menu.SettingsHolder = settings;
		menu._SettingsPage = settings.AddComponent<ButtonAnims>();
		// Set writes by reflection, which also reaches non-public fields.
		Set(menu, "_SettingsBG", Picture("SettingsBG", settings));
		Set(menu, "_PromoButton", Press("Promo", settings).GetComponent<Image>());
		menu._SoundBtn = Press("Sounds", settings).GetComponent<Image>();
		// Here the order is on first and off second, the reverse of the sign-in pairs.
		menu._SoundSpr = Blanks("Sound_On", "Sound_Off");
		Buttons(settings, "Credits", "MoreGames", "Menu");

		// store: coin packs, unlock-all and no-ads in a sliding content, prices from the billing
		ButtonVisibilityForShopAndChangeText shop = Shop(canvas, "Buy1", "Buy2", "Buy3", "Buy4", "Buy5", "UnlockAllLevels", "UnlockAllTrains", "NoAds");
		Transform store = shop.transform;
		menu.StoreHolder = shop.gameObject;
		menu._StorePage = shop.GetComponent<ButtonAnims>();
		// These lookups rely on the child names that SceneKit.Shop creates. If a name changes,
		// FindChild returns null and .gameObject throws.
		menu.contentViewer = store.FindChild("StoreContent").gameObject;
		// NoAds is the eighth item, past the seven that Shop gives price labels, so it has none.
		shop._NoAdsButton = store.FindChild("StoreContent/NoAds").gameObject;
		menu.prev_btn = store.FindChild("PrevStore").gameObject;
		menu.Next_btn = store.FindChild("NextStore").gameObject;

		// exit pop-up: the exit image (bound to menuImageClick), PlayOn, Exit
		GameObject exit = Panel("ExitPopUp", canvas, false);
		menu._ExitPopUp = exit.AddComponent<ButtonAnims>();
		menu.exitImage = Blank("ExitImage");
		// The button shows the same sprite the handler keeps as exitImage, and a press calls
		// menuImageClick.
		Button image = Press("ExitImage", exit);
		image.GetComponent<Image>().sprite = menu.exitImage;
		image.onClick.AddListener(menu.menuImageClick);
		Buttons(exit, "PlayOn", "Exit");
	}
}
