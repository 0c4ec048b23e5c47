// The scenes "LoadingScene" (a train fact and the bar), "TrainSelection" (the ten trains on a turntable,
// their details, the shop and pop-ups) and "LevelSelection" (the fifteen level buttons).
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// Registers the three builders with Host under their scene names.
/// </summary>
public static class SelectionScenes
{
	public static void Register()
	{
		Host.RegisterScene("LoadingScene", Loading);
		Host.RegisterScene("TrainSelection", TrainSelection);
		Host.RegisterScene("LevelSelection", LevelSelection);
	}

	static void Loading()
	{
		GameObject canvas = Panel("LoadingPage");
		LoadingPage page = canvas.AddComponent<LoadingPage>();
		page.TrainImage = Picture("TrainImage", canvas).gameObject;
		page.Fact_text = Label("FactText", canvas);
		Image bar = Picture("ProgressBar", canvas);
		// The ProgressBar image carries GUIProgressBar and also serves as _ProgressBarSlider. Both
		// are set by reflection, which reaches private fields.
		Set(page, "_ProgressBar", bar.gameObject.AddComponent<GUIProgressBar>());
		Set(page, "_ProgressBarSlider", bar);
	}

	static void TrainSelection()
	{
		TrainSelectionCamera cam = Add<TrainSelectionCamera>("Main Camera");
		cam.gameObject.AddComponent<Camera>();
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 3, -10);

		TrainSelectionHandler h = Add<TrainSelectionHandler>("TrainSelectionHandler");
		GameObject ui = Panel("TrainSelectionCanvas");
		h._cameraScr = cam;
		h.TrainSelection_Canvas = ui;
		h._TrainSelectionUI = ui.AddComponent<ButtonAnims>();
		h._centerPos = Go("CenterPos").transform;
		// CenterPos is never moved, so it stays at the origin. This must run after it exists,
		// turning the camera at (0, 3, -10) to face the origin.
		cam.transform.LookAt(h._centerPos);

		// the trains on the turntable, one shown at a time
		h._CenterRotatingBase = Add<CenterBaseRotation>("CenterRotatingBase").transform;
		// Both arrays have one slot per train. Index i holds the object "Train(i+1)" and its
		// script.
		h.Trains = new GameObject[GlobalVariables.iTotalTrainsAvalaiable];
		h._selectionTrainScrs = new SelectionTrainScript[GlobalVariables.iTotalTrainsAvalaiable];
		string[] names = new string[GlobalVariables.iTotalTrainsAvalaiable];
		for (int i = 0; i < GlobalVariables.iTotalTrainsAvalaiable; i++)
		{
			names[i] = "Train" + (i + 1);
			SelectionTrainScript train = Add<SelectionTrainScript>(names[i], h._CenterRotatingBase.gameObject);
			// Both child points stay at the train's own origin, because they are not moved.
			train.TrainFrontViewCameraPos = Go("FrontViewCameraPos", train.gameObject).transform;
			train.TrainEngineTarget = Go("EngineTarget", train.gameObject).transform;
			// a tap bounces the train model; the first one may be dragged about
			train.gameObject.AddComponent<BoxCollider>().size = new Vector3(3f, 3f, 10f);
			train.gameObject.AddComponent<OnMouseDownEffect>().scale = true;
			// Only the first train, index 0, gets DragDrop.
			if (i == 0)
				train.gameObject.AddComponent<DragDrop>();
			h.Trains[i] = train.gameObject;
			h._selectionTrainScrs[i] = train;
		}
		// These are two separate arrays of blank sprites, named Train1 to TrainN in the same order
		// as Trains.
		h.TrainNames = Blanks(names);
		h.TrainDetails = Blanks(names);

		// the shown train's name, details, cost and buttons
		h.TrainName = Picture("TrainName", ui);
		h.Traindetails = Picture("TrainDetails", ui);
		h.Train_name_txt = Label("Name", ui);
		h.Train_pType_txt = Label("PowerType", ui);
		h.Train_Guage_txt = Label("Gauge", ui);
		h.Train_pOut_txt = Label("Output", ui);
		// The handler keeps the Prev and Next buttons' Images rather than their Buttons.
		h._PrevButton = Press("Prev", ui).GetComponent<Image>();
		h._NextButton = Press("Next", ui).GetComponent<Image>();
		Image priceTag = Picture("PriceTag", ui);
		Set(h, "_gPriceTag", priceTag);
		// The cost label is a child of the price tag.
		Set(h, "_tTrainCost", Label("Cost", priceTag.gameObject));
		Set(h, "_gPlayButton", Press("Play", ui).GetComponent<Image>());
		Button buy = Press("Buy", ui);
		Set(h, "_gBuyButton", buy.GetComponent<Image>());
		Set(h, "_gBuyText", Label("BuyText", buy.gameObject, "BUY"));
		h._fconnect_btn = Press("FConnect", ui).gameObject;
		Set(h, "_gUnlockAllTrainButton", Press("UnlockAllTrains", ui).GetComponent<Image>());
		// The Shop and Back buttons are held by no field and get no listener here.
		Press("Shop", ui);
		Press("Back", ui);

		GameObject top = Panel("TopBar");
		Set(h, "_tAvaliableCoinCount", Label("Coins", top));
		Set(h, "_tAvaliableStarCount", Label("Stars", top));

		// the shop: coin packs and unlock-all in a sliding content, prices from the billing
		Transform shop = Shop(null, "Buy1", "Buy2", "Buy3", "Buy4", "Buy5", "UnlockAllLevels", "UnlockAllTrains").transform;
		h._ShopPage = shop.GetComponent<ButtonAnims>();
		h.contentViewer = shop.FindChild("StoreContent").gameObject;
		// StoreContent was created with a RectTransform, so this lookup finds one.
		Set(h, "_scrollContent", h.contentViewer.GetComponent<RectTransform>());
		h.prev_btn = shop.FindChild("PrevStore").gameObject;
		h.Next_btn = shop.FindChild("NextStore").gameObject;

		// pop-ups: share (train 2 unlocked) and unlock all trains
		GameObject share = Panel("SharePopUp", null, false);
		h._sharepop = share.AddComponent<ButtonAnims>();
		Press("closeShare", share);
		// SetCoinAndClose is the only listener this scene binds.
		Press("SetCoinAndClose", share).onClick.AddListener(h.SetCoinAndClose);
		share.SetActive(false);
		GameObject unlock = Panel("UnlockTrainsPopUp", null, false);
		h._UnlockPopUp = unlock.AddComponent<ButtonAnims>();
		Set(h, "_AllTrainsText", Label("AllTrainsPrice", unlock));

		h.BgAplha = Picture("BgAlpha", Panel("BgAlphaCanvas")).gameObject;
		// One Fade image becomes both the handler's FadeObj and the camera's _Fade.
		h.FadeObj = cam._Fade = Picture("Fade", Panel("FadeCanvas")).gameObject;
	}

	static void LevelSelection()
	{
		GameObject canvas = Panel("LevelSelection");
		LevelSelectionHandler h = canvas.AddComponent<LevelSelectionHandler>();
		// There is one button per level, matching LevelScenes' registration of "Game_Level1" to
		// "Game_Level" plus iTotalLevels. _LevelButtons[i] is named "Level(i+1)".
		h._LevelButtons = new Button[GlobalVariables.iTotalLevels];
		for (int i = 0; i < h._LevelButtons.Length; i++)
			h._LevelButtons[i] = Press("Level" + (i + 1), canvas);
		Press("Back", canvas);
	}
}
