/*
 This script handles all the button clicks and calls methods based on button clicked
 */

using Prime31;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Drives the menu scene as a state machine keyed on GlobalVariables.mMenuState. OnButtonClick acts
/// only in the Menu, Settings, Store and ExitPopUp states. Each page transition first sets the
/// state to LevelSelection, which has no case, so clicks are ignored while pages animate. Input
/// returns when ChangeState copies the pending _state across.
/// </summary>
public class MenuPageHandler : MonoBehaviour
{
	// reference to this class, so that other scripts can call methods from it directly
	public static MenuPageHandler Instance;
	/// <summary>
	/// When set, Awake wipes every PlayerPrefs key before Start reads unlocked levels and the sound
	/// setting, so the menu opens as on a fresh install.
	/// </summary>
	public bool IsDeleteAll;
	/// <summary>
	/// Toggled by the Credits button; true means the settings background and promo button are faded
	/// out and then disabled.
	/// </summary>
	private bool isCreditsVisible;
	public GameObject MenuHolder, SettingsHolder, StoreHolder;
	public Image  _NoAdsBtn;

	[SerializeField]
	private Image _SettingsBG;
	[SerializeField]
	private Image _PromoButton;
	// references to classes
	public MenuPageCamera _cameraScr;
	public ButtonAnims _SettingsPage, _StorePage, _ExitPopUp;
	public Sprite exitImage;

	public Image _SoundBtn;
	/// <summary>
	/// Index 0 is shown when the stored sound setting is not 1, and index 1 when it is 1, so the
	/// array needs at least two sprites.
	/// </summary>
	public Sprite[] _SoundSpr;

	public Image _GPGSSignInBtn;
	/// <summary>
	/// Same two-slot layout: index 1 is shown when signed in, index 0 otherwise.
	/// </summary>
	public Sprite[] _GPGSSpr;
	/// <summary>
	/// contentViewer is the sliding store strip; prev_btn and Next_btn are toggled so only the
	/// button leading to the other store page is active.
	/// </summary>
	public GameObject contentViewer,prev_btn,Next_btn;


	/// <summary>
	/// Pending state that ChangeState copies into GlobalVariables.mMenuState; delayed pages set it
	/// first and then schedule ChangeState, so input unlocks only after their animations.
	/// </summary>
	eMENU_STATE _state = eMENU_STATE.LevelSelection;


	/// <summary>
	/// Runs before Start, so a prefs wipe here is seen by every read in Start.
	/// </summary>
	void Awake()
	{
		// if needed, delete all the player pref on start up
		if (IsDeleteAll)
			PlayerPrefs.DeleteAll();

		// set this instance as the current instance
		Instance = this;
    }


	/// <summary>
	/// The unlocked-level read passes the current iNextLevelToUnlock as its default, so a missing
	/// key keeps that value. InititalAniamtion has no case in OnButtonClick, so all clicks are
	/// dropped until SetStateToMenu runs 0.6 s later.
	/// </summary>
	void Start()
	{

		// The store canvas starts hidden and is enabled only by CallStoreAfterCDelay.
		DisableCanvas(_StorePage.gameObject.GetComponent<Canvas>());	
		// Check for RemoveAds purchase
		CheckForRemoveAdsButtonVisibility();

		//initially make credits invisible
		isCreditsVisible = false;
		// get already unlocked levels
		GlobalVariables.iNextLevelToUnlock = PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels, GlobalVariables.iNextLevelToUnlock);

		// update global instance before initialize, so that game holder, in levels page can get this handler
		Instance = this;

		// make current state of the game as initial animation state, since it will be reset 
		GlobalVariables.mMenuState = eMENU_STATE.InititalAniamtion;
		GlobalVariables.mCurrentScene = eCURRENT_SCENE.Menu;

		//Call Ads Handler that show sthe popup ads
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowPopUpAds, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.Menu);
		// Shows the sound sprite that matches the stored setting before any toggle.
		onSoundButtonCheck();

		// after a wild 0.6 seconds, that is all animations are done, set the current state as menu
		Invoke("SetStateToMenu", 0.6f);
        if (gameConfigs.mee)
        {
            gameConfigs.mee.runActions(gameConfigs.MENU_page, 1);
        }
        // The first sign-in sprite update comes 3 s after start, and checksignindelay schedules a
        // second check 5 s after that.
        Invoke("checksignindelay", 3.0f);
	}

	void EnableCanvas(Canvas _currentCanvas)
	{
		_currentCanvas.enabled = true;

	}
	void DisableCanvas(Canvas _currentCanvas)
	{
		_currentCanvas.enabled = false;
	}

	// this method is called when button is clicked, the button is mapped through mouse/touch events
	public void OnButtonClick(string _btnName)
	{
		Debug.Log(GlobalVariables.mMenuState + " : clicked  " + _btnName);

		// States without a case, such as LevelSelection and InititalAniamtion, skip the switch, so
		// button names are ignored while transitions run; each name is matched only inside the
		// current state's case.
		switch(GlobalVariables.mMenuState)
		{
		case eMENU_STATE.Menu:
			if (_btnName == "Play")
			{
				SoundController.Instance.OnButtonClick();
				GlobalVariables.mCurrentScene = eCURRENT_SCENE.GamePlay;
				_cameraScr.FadeToLoading();
				// Invoke finds methods by their name string, so renaming any method scheduled in
				// this class needs the matching string changed too.
				Invoke ("OnPlayClick", 0.5f);
			}
			else if (_btnName == "Settings")
			{
				// Hides the main menu and resets credits so the settings images are enabled again
				// before EffectsOnSettingsClick fades them in, then locks input. OnSettingsClick
				// runs after 0.25 s, CallSettingsAfterDelay 0.25 s later, then ChangeState after
				// 0.75 s, so Settings buttons respond about 1.25 s after the click.
				MenuHolder.SetActive(false);
				SoundController.Instance.OnButtonClick();
				isCreditsVisible = false;
				ResetBasedOnCreditsVisibility();
				GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
				Invoke ("OnSettingsClick", 0.25f);
				EffectsOnSettingsClick();

			}
			else if (_btnName == "Store")
			{
				SoundController.Instance.OnButtonClick();
				MenuHolder.SetActive(false);
				OnStoreClick();
			}
			else if (_btnName == "MoreGames")
			{
				SoundController.Instance.OnButtonClick();
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
			}
			else if (_btnName == "RemoveAds")
			{
				SoundController.Instance.OnButtonClick();
				OnRemoveAdsClick();
			}
			else if (_btnName == "SignIn")
			{
				SoundController.Instance.OnButtonClick();
				// The callback is registered with the external handler, and AdsManager
				// authentication is also started directly by OnSignInClick.
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.SignIn, string.Empty, new ExternalInterfaceHandler.ExternalInterfaceCallBack (CallBackFromInterfaceHandler), eACHIEVEMENTS_STATE.None, eADS_STATE.None);
				OnSignInClick();
			}
			else if (_btnName == "Leaderboard")
			{
				SoundController.Instance.OnButtonClick();
				OnLeaderBoardClick();
			}
			else if (_btnName == "Achievement")
			{
				SoundController.Instance.OnButtonClick();
				OnAchievementsClick();
			}
			else if (_btnName == "UnityBackButton")
			{
				SoundController.Instance.OnButtonClick();
				MenuHolder.SetActive(false);
				OnShowExitPopUp();
			}
			else if (_btnName == "NoAds")
			{
				SoundController.Instance.OnButtonClick();

			}

			else if (_btnName == "share_btn")
			{
				SoundController.Instance.OnButtonClick();
				FBLoginButton.Obj.extClick("shareOnly");
				
			}
			
			break;
		case eMENU_STATE.Settings:
			// Re-shows the menu at once but keeps input locked until CallMenuAfterDelay sets Menu,
			// about 0.5 s later (0.25 s to OnCloseSettings plus 0.25 s).
			if (_btnName == "Menu" || _btnName == "UnityBackButton")
			{
				SoundController.Instance.OnButtonClick();
				isCreditsVisible = false;
				ResetBasedOnCreditsVisibility();
				MenuHolder.SetActive(true);
				GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
				Invoke ("OnCloseSettings", 0.25f); 
			}
			else if (_btnName == "Credits")
			{
				SoundController.Instance.OnButtonClick();
				// Input is locked only for the 0.25 s until OnCreditsButtonClick, which returns
				// the state to Settings through OnCreditsShjow.
				GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
				Invoke ("OnCreditsButtonClick", 0.25f); 
			}
			else if (_btnName == "Promo")
			{
				SoundController.Instance.OnButtonClick();
				OnPromoCodeClick();
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.PromoCode, string.Empty, new ExternalInterfaceHandler.ExternalInterfaceCallBack (CallBackFromInterfaceHandler), eACHIEVEMENTS_STATE.None, eADS_STATE.None);
			}
			else if (_btnName == "MoreGames")
			{
				SoundController.Instance.OnButtonClick();
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
			}
			else if (_btnName == "Sounds")
			{
				SoundController.Instance.OnButtonClick();
				// After the toggle, onSoundButtonCheck re-reads the stored setting to pick the
				// sprite.
				SoundController.Instance.ChangeSoundState();
				onSoundButtonCheck();
			}
			
			break;
		case eMENU_STATE.Store:
			if (_btnName == "Close" || _btnName == "UnityBackButton")
			{
				SoundController.Instance.OnButtonClick();
				MenuHolder.SetActive(true);
				OnStoreCloseClick();
			}
			else if (_btnName == "MoreGames")
			{
				SoundController.Instance.OnButtonClick();
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
			}		
			else if (_btnName == "NextStore")
			{
				SoundController.Instance.OnButtonClick();
				// Local x -732 shows the second store page and 254 shows the first; swapping the
				// button visibility keeps the pager consistent with the strip position.
				iTween.MoveTo(contentViewer.gameObject,iTween.Hash("x",-732,"islocal",true));
				prev_btn.SetActive(true);
				Next_btn.SetActive(false);
			}
			else if (_btnName == "PrevStore")
			{
				SoundController.Instance.OnButtonClick();
				iTween.MoveTo(contentViewer.gameObject,iTween.Hash("x",254,"islocal",true));
				Next_btn.SetActive(true);
				prev_btn.SetActive(false);
			}
			else if (_btnName == "Buy1")
			{
				SoundController.Instance.OnButtonClick();
				// Buy1 to Buy5 use allSkus entries 0 to 4, UnlockAllLevels uses entry 5 and
				// UnlockAllTrains entry 6, so the list needs at least seven items for all these
				// buttons.
				GoogleIAB.purchaseProduct (InAppPurchaseManager.allSkus[0]);
			}
			else if (_btnName == "Buy2")
			{
				SoundController.Instance.OnButtonClick();
				GoogleIAB.purchaseProduct (InAppPurchaseManager.allSkus[1]);

			}
			else if (_btnName == "Buy3")
			{
				GoogleIAB.purchaseProduct (InAppPurchaseManager.allSkus[2]);
				SoundController.Instance.OnButtonClick();
			}
			else if (_btnName == "Buy4")
			{
				SoundController.Instance.OnButtonClick();
				GoogleIAB.purchaseProduct (InAppPurchaseManager.allSkus [3]);
			}
			else if (_btnName == "Buy5")
			{
				SoundController.Instance.OnButtonClick();
				GoogleIAB.purchaseProduct (InAppPurchaseManager.allSkus [4]);
			}
			else if (_btnName == "Buy6")
			{	
				SoundController.Instance.OnButtonClick();

			}	
			else if (_btnName == "NoAds")
			{
				SoundController.Instance.OnButtonClick();
				
			}
			else if (_btnName == "UnlockAllLevels")
			{
				SoundController.Instance.OnButtonClick();
				GoogleIAB.purchaseProduct (InAppPurchaseManager.allSkus[5]);
			}
			else if (_btnName == "UnlockAllTrains")
			{
				SoundController.Instance.OnButtonClick();
				GoogleIAB.purchaseProduct (InAppPurchaseManager.allSkus[6]);
			}
			break;
		case eMENU_STATE.ExitPopUp:
			// Re-shows the menu, and ExitCloseClick's delayed CallMenuAfterDelay restores the Menu
			// state.
			if(_btnName == "PlayOn" || _btnName == "UnityBackButton")
			{
				ExitCloseClick();
				MenuHolder.SetActive(true);
				SoundController.Instance.OnButtonClick();
			}
			else if ( _btnName == "Exit")
			{
				Debug.Log("exit Clicked");
				OnExitClick();
			}
			break;
		}
	}

	// callback from interface handler
	public void CallBackFromInterfaceHandler(eBUTTON_CALL_STATE _state, string _status)
	{
		// Unlock purchases write the full totals into prefs, coin packs set a cash amount, and
		// RemoveAds stores the "Success" flag; _status is not read. Afterwards the shop canvas
		// refreshes its buttons (it is found by name and skipped if absent), the remove-ads button
		// is rechecked, and an open store is closed.
		Debug.Log ("adding coins from shop purchase ?");
		GameObject _ShopCanvas = GameObject.Find ("ShopCanvas");
		ButtonVisibilityForShopAndChangeText _ShopCanvasClass = _ShopCanvas ? _ShopCanvas.GetComponent<ButtonVisibilityForShopAndChangeText> () : null;
		int _iCashToAdd = 0;
		switch(_state)
		{
		case eBUTTON_CALL_STATE.RemoveAds:
			PlayerPrefs.SetString ("NoAdsPurchase", "Success");
			break;

			// add coins for store items
		case eBUTTON_CALL_STATE.UnlockAllLevels:
			PlayerPrefs.SetInt (GlobalVariables.sTotalUnlockedLevels, GlobalVariables.iTotalLevels);
		
			break;

		case eBUTTON_CALL_STATE.UnlockAllVehicles:
			PlayerPrefs.SetInt (GlobalVariables.sTotalTrainsUnlocked, GlobalVariables.iTotalTrainsAvalaiable);
		
			break;
		case eBUTTON_CALL_STATE.UnlockAllLevelsAndVehicles:
			PlayerPrefs.SetInt (GlobalVariables.sTotalUnlockedLevels, GlobalVariables.iTotalLevels);
			PlayerPrefs.SetInt (GlobalVariables.sTotalTrainsUnlocked, GlobalVariables.iTotalTrainsAvalaiable);

			break;
		case eBUTTON_CALL_STATE.MiniPack:
			_iCashToAdd = GlobalVariables.iCoinsForMiniPack;
			break;
		case eBUTTON_CALL_STATE.BoosterPack:
			_iCashToAdd = GlobalVariables.iCoinsForBoosterPack;
			break;
		case eBUTTON_CALL_STATE.SuperPack:
			_iCashToAdd = GlobalVariables.iCoinsForSuperPack;
			break;
		case eBUTTON_CALL_STATE.ProPack:
			_iCashToAdd = GlobalVariables.iCoinsForProPack;
			break;
		case eBUTTON_CALL_STATE.MegaPack:
			_iCashToAdd = GlobalVariables.iCoinsForMegaPack;
			break;
		case eBUTTON_CALL_STATE.UltraPack:
			_iCashToAdd = GlobalVariables.iCoinsForUltraPack;
			break;
		case eBUTTON_CALL_STATE.SignIn:
			break;
		}

		if (_ShopCanvasClass) {
			_ShopCanvasClass.CheckButtonVisibility ();
		}

		// Only the pack cases make the amount positive; for example, a MiniPack adds
		// iCoinsForMiniPack to the stored total, and a missing total is read as 0.
		if (_iCashToAdd > 0) {
			_iCashToAdd += PlayerPrefs.GetInt (GlobalVariables.sTotalCoinsAvaliable);
			PlayerPrefs.SetInt (GlobalVariables.sTotalCoinsAvaliable, _iCashToAdd);
		}

		CheckForRemoveAdsButtonVisibility ();

		// A purchase completed from the store page also closes the store and returns to the menu.
		if (GlobalVariables.mMenuState == eMENU_STATE.Store) {
			OnStoreCloseClick ();
		
		}
	}

	//----------------------------------------------------------
	///		ON BUTTON CLICKS
	//---------------------------------------------------------
	void OnPlayClick()
	{
		// The target scene name is stored in GlobalVariables before the intermediate LoadingScene
		// is loaded.
		GlobalVariables.sSceneToBeLoaded = "TrainSelection";
		Application.LoadLevel("LoadingScene");
	}


	// !10 handles OnSettingsClick Event, called from OnButtonClick () method within this class
	void OnSettingsClick()
	{
		GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
		SettingsHolder.SetActive(true);
		Invoke("CallSettingsAfterDelay",0.25f);
    }

	void OnSoundClick()
	{
	}

	void CheckForRemoveAdsButtonVisibility()
	{
		// This method only ever disables the button; once the flag is stored the button stays
		// hidden, and nothing here re-enables it.
		if (PlayerPrefs.GetString ("NoAdsPurchase") == "Success") {
			_NoAdsBtn.enabled = false;		
		}
	}

	void CallSettingsAfterDelay()
	{
		EnableCanvas(_SettingsPage.gameObject.GetComponent<Canvas>());
		_state = eMENU_STATE.Settings;
		// The 0.75 s delay lets the page animations play before Settings input is accepted.
		Invoke("ChangeState", 0.75f);
		_cameraScr.ChangeCamera(1);
		_SettingsPage.CallAllAnims();
	}

	void ChangeState()
	{
		Debug.Log ("aa");
		// _state is read when this runs, so if _state changes before a pending call fires, the
		// newer value is applied.
		GlobalVariables.mMenuState = _state;	
	}

	void OnCloseSettings()
	{
		GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
		OnCloseSettingsEffect();
		_SettingsPage.ReverseAll();
		Invoke ("CallMenuAfterDelay", 0.25f);
	}

	/// <summary>
	/// Shared by the settings, store and exit-popup close paths: hides both page canvases, applies
	/// Menu immediately and moves the camera back to view 0.
	/// </summary>
	void CallMenuAfterDelay()
	{
		DisableCanvas(_SettingsPage.gameObject.GetComponent<Canvas>());
		DisableCanvas(_StorePage.gameObject.GetComponent<Canvas>());
		_state = eMENU_STATE.Menu;
		ChangeState();
		_cameraScr.ChangeCamera(0);
	}

	void OnStoreClick()
	{
		GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
		// The store opens after 0.25 s and accepts input 0.75 s later, 1.0 s after the click in
		// total.
		Invoke("CallStoreAfterCDelay", 0.25f);		
	}

	void CallStoreAfterCDelay()
	{
		EnableCanvas(_StorePage.gameObject.GetComponent<Canvas>());
		_state = eMENU_STATE.Store;
		Invoke("ChangeState", 0.75f);
		_cameraScr.ChangeCamera(1);
		_StorePage.CallAllAnims();
		// If the next button is showing, the previous button is hidden so only one pager button is
		// active when the store opens.
		if(Next_btn.activeInHierarchy)
            prev_btn.SetActive(false);
    }
	
	void OnStoreCloseClick()
	{
		// Also called from the purchase callback, so a completed purchase uses the same close
		// sequence as the Close button.
		GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
		_StorePage.ReverseAll();
		Invoke ("CallMenuAfterDelay", 0.25f);			
	}

	void OnLeaderBoardClick()
	{

		// Does nothing when AdsManager.mee is not set; the sign-in and achievements handlers below
		// follow the same rule.
		if (AdsManager.mee) {
			AdsManager.mee.ShowLeaderBoard();
		}
		
	}
	void OnSignInClick()
	{
		if (AdsManager.mee)
		{
			AdsManager.mee.Authenticate();
		}
	}

	public void ChangeSignInButtonBasedOnAuthentication()
	{
	}

	void OnAchievementsClick()
	{
		if (AdsManager.mee)
		{
			AdsManager.mee.ShowAchievements();
		}
	}


	void OnRemoveAdsClick()
	{
		
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.RemoveAds, string.Empty, new ExternalInterfaceHandler.ExternalInterfaceCallBack (CallBackFromInterfaceHandler), eACHIEVEMENTS_STATE.None, eADS_STATE.None);
	}

	// Show Exit Pop Up
	void OnShowExitPopUp()
	{
		GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
		Invoke("ShowExitPopUpAfterDelay", 0.25f);

	}

	void ShowExitPopUpAfterDelay()
	{
		// Unlike settings and store, no canvas is enabled here; the popup depends only on its
		// ButtonAnims.
		_state = eMENU_STATE.ExitPopUp;
		Invoke("ChangeState", 0.75f);
		_ExitPopUp.CallAllAnims();

	}

	void ExitCloseClick()
	{
		GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
		_ExitPopUp.ReverseAll();
		Invoke ("CallMenuAfterDelay", 0.25f);
		

	}
    public void menuImageClick()
    {
        // Acts only while the exit popup accepts input; clicks in any other state are ignored.
        if(GlobalVariables.mMenuState == eMENU_STATE.ExitPopUp)
        {
            Debug.Log(gameConfigs.exitLink);
            Application.OpenURL(gameConfigs.exitLink);
        }
    }
    void OnExitClick()
    {
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.Exit, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
	}
		
	//@ Credits Button
	void OnCreditsButtonClick()
	{
		// Each call flips the flag and starts the fades at once in OnCreditsShjow; the images are
		// enabled or disabled 0.5 s later, when a fade-out has finished.
		isCreditsVisible = !isCreditsVisible;
		Invoke("ResetBasedOnCreditsVisibility", 0.5f);
		OnCreditsShjow();
	}

	void EffectsOnSettingsClick()
	{
		iTween.FadeTo(_SettingsBG.gameObject, iTween.Hash("alpha", 0.5f, "time", 0.5f, "delay", 0.3f, "easetype", iTween.EaseType.linear));
		iTween.FadeTo (_PromoButton.gameObject, iTween.Hash ("alpha", 0.5f, "time", 0.5f, "delay", 0.3f, "easetype", iTween.EaseType.linear));
		// MakeScale runs at 1.0 s, after the fade that starts at 0.3 s and lasts 0.5 s. It then
		// pulses the promo button toward 0.8 scale in an endless ping-pong loop.
		Invoke ("MakeScale", 1.0f);

	}

	void MakeScale()
	{
		iTween.ScaleTo (_PromoButton.gameObject, iTween.Hash ("x", 0.8f, "y", 0.8, "time", 0.5, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));

	}

	void OnCreditsShjow()
	{
		GlobalVariables.mMenuState = eMENU_STATE.Settings;
		if (isCreditsVisible) {
			iTween.FadeTo (_SettingsBG.gameObject, iTween.Hash ("alpha", 0.0f, "time", 0.5f, "delay", 0.0f, "easetype", iTween.EaseType.linear));
			iTween.FadeTo (_PromoButton.gameObject, iTween.Hash ("alpha", 0.0f, "time", 0.5f, "delay", 0.0f, "easetype", iTween.EaseType.linear));
		} else {
			// The fade back in starts after 0.2 s, while the images stay disabled until
			// ResetBasedOnCreditsVisibility runs at 0.5 s.
			iTween.FadeTo (_SettingsBG.gameObject, iTween.Hash ("alpha", 0.5f, "time", 0.5f, "delay", 0.2f, "easetype", iTween.EaseType.linear));
			iTween.FadeTo (_PromoButton.gameObject, iTween.Hash ("alpha", 0.5f, "time", 0.5f, "delay", 0.2f, "easetype", iTween.EaseType.linear));
		}
	}

	void OnCloseSettingsEffect()
	{
		iTween.FadeTo(_SettingsBG.gameObject, iTween.Hash("alpha", 0.0f, "time", 0.5f, "delay", 0.0f, "easetype", iTween.EaseType.linear));
		iTween.FadeTo (_PromoButton.gameObject, iTween.Hash ("alpha", 0.0f, "time", 0.5f, "delay", 0.0f, "easetype", iTween.EaseType.linear));
	}
	void ResetBasedOnCreditsVisibility()
	{
		if (isCreditsVisible) {
			_SettingsBG.enabled = false;
			_PromoButton.enabled = false;
			
		} else {
			_SettingsBG.enabled = true;
			_PromoButton.enabled = true;
		}
	}
	
	void OnPromoCodeClick()
	{
		Debug.Log("Promo Code Click");
	}

	void onSoundButtonCheck()
	{
		// A missing key reads as 0, which selects sprite 0.
		if (PlayerPrefs.GetInt (GlobalVariables.sSoundsString) == 1) {
			_SoundBtn.sprite = _SoundSpr [1];
		} else {
			_SoundBtn.sprite = _SoundSpr [0];
		}
	}

	void checksignindelay()
	{
		Debug.Log(" is signined g " + PlayGameServices.isSignedIn());
		// This first update uses GameConfigs2015.CSignIn; the logged PlayGameServices value only
		// sets the sprite when CheckSingInTexture runs.
		if (GameConfigs2015.CSignIn)
			_GPGSSignInBtn.sprite = _GPGSSpr [1];
		else
		
			_GPGSSignInBtn.sprite = _GPGSSpr [0];

		Invoke ("CheckSingInTexture", 5.0f);
	}
		
	public void changeTexturese()
	{
		Debug.Log("coming from gc---- making in");
		_GPGSSignInBtn.sprite = _GPGSSpr [0];

	}
	public void CheckSingInTexture()
	{
		Debug.Log("check signn.... " + PlayGameServices.isSignedIn());
		if (PlayGameServices.isSignedIn ()) {
			_GPGSSignInBtn.sprite = _GPGSSpr [1];

		} else {
			_GPGSSignInBtn.sprite = _GPGSSpr [0];
		}
		
	}
		
	public void setToMenuPage()
	{
		// Public entry point that schedules the private SetStateToMenu through Invoke with no
		// delay.
		Invoke ("SetStateToMenu", 0.0f);
	}

	void SetStateToMenu()
	{
		// Switches the camera to view 0 and unlocks Menu input immediately.
		_cameraScr.ChangeCamera (0);
		_state = eMENU_STATE.Menu;
		ChangeState ();
		
	}

	public static void Addcoins (int cash)
	{
		// Static, so it can be called without Instance. It reads the stored coin total (0 if
		// missing), adds cash and writes the sum back; a negative value lowers the total.
		int _cash = PlayerPrefs.GetInt (GlobalVariables.sTotalCoinsAvaliable);
		_cash += cash;
		PlayerPrefs.SetInt (GlobalVariables.sTotalCoinsAvaliable, _cash);
	}
}
