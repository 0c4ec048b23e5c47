/*
 * Runs a Unity train-selection screen: it shows one train model at a time, lets the player step
 * through trains, buy them with coins kept in PlayerPrefs, open a shop for in-app purchases, and
 * leave through a loading scene. Unlock state is stored as a string of '1' and '0' characters, one
 * per train, alongside an unlocked count. CheckWhetherTrainUnlocked, OnUnlockTrain,
 * UnlockAllTrains and CheckAllTrainsUnlocked read and write both values. Clicks come in through
 * OnButtonClick, which dispatches on the shared GlobalVariables.mMenuState. Panel changes park
 * that state at LevelSelection and apply the real target later through a delayed Invoke of
 * ChnageState, so input is dropped while animations play. The selection,
 * GlobalVariables.i_CurrentTrainSelected, is zero-based, while most methods here take a one-based
 * trainID.
 */
using UnityEngine;
using System.Collections;
using Facebook.MiniJSON;
using Parse;
using System.Collections.Generic;
using UnityEngine.UI;
public class TrainSelectionHandler : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened handler.
    /// </summary>
    public static  TrainSelectionHandler Instance;
    public bool IsResetData;
    public TrainSelectionCamera _cameraScr;//camera goes here
    /// <summary>
    /// Indexed by the zero-based selection and by its neighbours at plus or minus one, so it needs
    /// one entry per train, in order.
    /// </summary>
    public SelectionTrainScript[] _selectionTrainScrs;
	public ButtonAnims _TrainSelectionUI;
	public ButtonAnims _ShopPage;
	public ButtonAnims _sharepop;
    
    public ButtonAnims _UnlockPopUp;
    public GameObject TrainSelection_Canvas,TrainsContentViewer,TrainScrollView,BgAplha;
	public Image _NextButton, _PrevButton;
    public Transform _centerPos;
    public Transform _CenterRotatingBase;
    public bool mb_IsCameraRotationEnable;

    /// <summary>
    /// OnButtonClick lets input through only while this is ButtonEnabled. Play and Back set it to
    /// Animating, and nothing in this class sets it back, because a scene load follows.
    /// </summary>
    public e_TRAINSELECTIONPAGE_sSTATE mState;

	public Text Train_name_txt, Train_pType_txt, Train_Guage_txt,Train_pOut_txt;

	/// <summary>
	/// Trains, TrainNames and TrainDetails are indexed by the zero-based selection in
	/// HideAllTrains, so each needs an entry for every index the selection can reach.
	/// </summary>
	public GameObject[] Trains;
	public Image TrainName, Traindetails;
	public Sprite[] TrainNames, TrainDetails;


    /// <summary>
    /// SetVisibilityOfBuyButton reads these four arrays at trainID-1, so they are parallel, with
    /// ten entries each and index 0 holding the first train.
    /// </summary>
    private string[] Train_names = { "Royal Chugger", "Speedy Blaze", "Bullet Breeze",
                                    "Harrison Trail", "Loco Swifter", "Ecostar Flite", "Smoky Runner",
									"Jetsetter Dream", "Flash Track", "Classic Trot" };

    private string[] Train_ptype = { "COAL", "STEAM", "COAL", "STEAM", "ELECTRIC", "SOLAR", "ELECTRIC", "SOLAR",
									"ELECTRIC", "STEAM" };


    private string[] Train_Guage = { "1800MM","1970MM","1625MM","1762MM","1824MM","1400MM","1600MM",
                                    "1700MM","1865MM","1926MM" };


	/// <summary>
	/// Shown with "KW" appended in SetVisibilityOfBuyButton.
	/// </summary>
	private string[] Train_pOut = {"750","820","910", "980","1050","1110","1200","1510","1715","1900" };

    /// <summary>
    /// True only until the first SetButtonvisibilityInStart after Start. That first call goes
    /// through CheckForUnlockPopUp; later calls restore the UI state directly.
    /// </summary>
    bool isCallFromStart;
	public GameObject FadeObj;

    [SerializeField]private Image _gPlayButton;
    [SerializeField] private Image _gBuyButton;
    [SerializeField] private Text _gBuyText;
    [SerializeField] private Image _gPriceTag;
    [SerializeField] private Text _tTrainCost;
	[SerializeField] private Text _tAvaliableCoinCount;
	[SerializeField] private Text _tAvaliableStarCount;

	public GameObject contentViewer;
    public GameObject _fconnect_btn;
	public GameObject prev_btn;
	public GameObject Next_btn;
    [SerializeField] private Image _gUnlockAllTrainButton;
    [SerializeField] private RectTransform _scrollContent;
	/// <summary>
	/// Pending menu state that ChnageState copies into GlobalVariables.mMenuState after each
	/// animation delay.
	/// </summary>
	eMENU_STATE _state;
    [SerializeField]
    private Text _AllTrainsText;

    /// <summary>
    /// CheckAllTrainsUnlocked reconciles the stored unlock data before Instance is set.
    /// HideAllTrains then shows only the stored selection with its name and details sprites, and
    /// the click-flash overlay starts hidden.
    /// </summary>
    void Awake()
    {
        CheckAllTrainsUnlocked();
        Instance = this;
        mState = e_TRAINSELECTIONPAGE_sSTATE.ButtonEnabled;
        GlobalVariables.mCurrentScene = eCURRENT_SCENE.TrainSelection;
        HideAllTrains();
		BgAplha.SetActive (false);
    }
    void enableCameraRotation()
    {
        mb_IsCameraRotationEnable = true;
    }
    void Start()
    {

        // When FB.IsLoggedIn is true, OnUnlockTraina sets the second train's flag before any
        // buttons are drawn.
        if (FB.IsLoggedIn)
        {
            OnUnlockTraina();
        }
		
        isCallFromStart = true;
		SetCoinAndStarData();
        // Timeline: the shop opens at once and closes at 1 s, buttons are set at 1 s with
        // isCallFromStart still true, and the fade overlay is hidden at 1.5 s.
        Invoke("SetButtonvisibilityInStart", 1.0f);

		OnShopClick ();
		Invoke ("CloseShopOnEntry", 1.0f);
		Invoke ("HideFade", 1.5f);
    }
	void CloseShopOnEntry ()
	{
		OnShopclose ();
	}
	void HideFade ()
	{
		FadeObj.SetActive (false);
	}

	/// <summary>
	/// Flashes BgAplha for 0.15 s on each Next or Prev click.
	/// </summary>
	IEnumerator EnableAlpha ()
	{
		BgAplha.SetActive(true);
		yield return new WaitForSeconds(0.15f);
		BgAplha.SetActive(false);
	}
    /// <summary>
    /// Deactivates every model, then reactivates only the selected one and swaps both sprites. A
    /// selection outside the arrays throws before the sprites change.
    /// </summary>
    void HideAllTrains()
    {
		Debug.Log ("Count" + GlobalVariables.i_CurrentTrainSelected);
		for (int i = 0; i < Trains.Length; i++)
        {
			Trains[i].SetActive(false);
        }
		Trains[GlobalVariables.i_CurrentTrainSelected].SetActive(true);
		TrainName.sprite = TrainNames[GlobalVariables.i_CurrentTrainSelected];
		Traindetails.sprite = TrainDetails[GlobalVariables.i_CurrentTrainSelected];
    }

    void CheckForAchievements()
    {
        AchievementsHandler.Instance.CheckForAchievements(eACHIEVEMENTSTAG.Unlock_AllTrains);
    }
    /// <summary>
    /// Shared by Start (after 1 s) and by Next/Prev (after 0.5 s). On non-start calls,
    /// trainSelectionUIVisibility(true) is what brings mMenuState back to TrainSelection. Camera
    /// rotation turns on one second after that.
    /// </summary>
    void SetButtonvisibilityInStart()
    {
        SetVisibilityOfButtons();
	    if (isCallFromStart)
        {
             CheckForUnlockPopUp();
		}
		else
        {
			trainSelectionUIVisibility(true);
		}
        isCallFromStart = false;

		// Adding 1 turns the zero-based selection into the one-based trainID that the buy and
		// unlock methods expect.
		SetVisibilityOfBuyButton(GlobalVariables.i_CurrentTrainSelected+1);
        Invoke("enableCameraRotation", 1.0f);
    }
    public void OnButtonClick(string _btnName)
    {
        // Once Play or Back has set Animating, every click is dropped, so the pending scene load
        // cannot be queued twice.
        if (mState != e_TRAINSELECTIONPAGE_sSTATE.ButtonEnabled)
        {
            return;
        }
        // Only TrainSelection, Sharepop and Store have cases. Clicks while mMenuState is parked at
        // LevelSelection, or at UnlockTrainsPopUp, fall through with no effect.
        switch (GlobalVariables.mMenuState)
        {
            case eMENU_STATE.TrainSelection:
                {
                    // mMenuState is parked at LevelSelection here so that repeated clicks are
                    // dropped until SetButtonvisibilityInStart, or the clamp at either end,
                    // restores TrainSelection.
                    if (_btnName == "Next")
                    {
						StartCoroutine(EnableAlpha());
						SoundController.Instance.OnButtonClick();
                        GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
                        OnNextClick();
                    }
                    else if (_btnName == "Prev")
                    {
						StartCoroutine(EnableAlpha());
						SoundController.Instance.OnButtonClick();
                        GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
                        OnPrevClick();
                    }
                    else if (_btnName == "Shop")
                    {
						SoundController.Instance.OnButtonClick();
                        mb_IsCameraRotationEnable = false;
                        OnShopClick();
						Debug.Log ("Trainselection SHope Clicked");
                    }
                    else if (_btnName == "Play")
                    {
                        // Play does nothing for a locked train.
                        if (!CheckWhetherTrainUnlocked(GlobalVariables.i_CurrentTrainSelected + 1))
                            return;
						SoundController.Instance.OnButtonClick();
                        // The 0.5 s delay before OnPlayClick gives the camera fade time to start
                        // before the scene changes.
                        _cameraScr.FadeToLoading();
                        mb_IsCameraRotationEnable = false;
                        mState = e_TRAINSELECTIONPAGE_sSTATE.Animating;
						Invoke("OnPlayClick", 0.5f);
                    }
                    else if (_btnName == "Back" || _btnName == "UnityBackButton")
                    {
						SoundController.Instance.OnButtonClick();
                        mState = e_TRAINSELECTIONPAGE_sSTATE.Animating;
						_cameraScr.FadeToLoading();
						Invoke ("OnBackButtonClick", 0.5f);
                    }
                    else if (_btnName == "Buy")
                    {
						SoundController.Instance.OnButtonClick();
                        OnBuyTrainClick();
                    }
                    else if (_btnName == "UnlockAllTrains")
                    {
						SoundController.Instance.OnButtonClick();
                        // CallBackFromInterfaceHandler is passed as the callback, so the unlock is
                        // applied when the external call reports back rather than here.
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllVehicles, string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                    }
                    break;
                }
			case eMENU_STATE.Sharepop:
                {
					if (_btnName == "closeShare") 
					{
						SoundController.Instance.OnButtonClick ();
						_sharepop.gameObject.SetActive (false);
						GlobalVariables.mMenuState = eMENU_STATE.TrainSelection;
					}
                    break;
                }
			case eMENU_STATE.Store:
			{
				if (_btnName == "Close" || _btnName == "UnityBackButton")
				{
					SoundController.Instance.OnButtonClick();
					OnShopclose();
				}
				else if (_btnName == "NextStore") {
					SoundController.Instance.OnButtonClick ();
					// Slides the store content to local x = -732 and swaps the arrows so only Prev
					// shows. PrevStore moves it back to 254, the same x that OnShopClick resets
					// to.
					iTween.MoveTo(contentViewer.gameObject, iTween.Hash("x", -732, "islocal", true));
					prev_btn.SetActive (true);
					Next_btn.SetActive (false);
				}
				else if (_btnName == "PrevStore") {
					SoundController.Instance.OnButtonClick ();
					iTween.MoveTo(contentViewer.gameObject, iTween.Hash("x", 254, "islocal", true));
					Next_btn.SetActive (true);
					prev_btn.SetActive (false);
				}
                else if (_btnName == "MoreGames")
                {
                    SoundController.Instance.OnButtonClick();
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                }

				else if (_btnName == "Buy1")
				{
					SoundController.Instance.OnButtonClick();
					// Buy1 to Buy5 use allSkus indices 0 to 4, and UnlockAllLevels and
					// UnlockAllTrains use 5 and 6. Buy6 and NoAds only play the click sound.
					GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus [0]);
				}
				else if (_btnName == "Buy2")
				{
					SoundController.Instance.OnButtonClick();
                    GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[1]);
                }
				else if (_btnName == "Buy3")
				{
					GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus [2]);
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
					GoogleIAB.purchaseProduct (InAppPurchaseManager.allSkus [5]);
				}
				else if (_btnName == "UnlockAllTrains")
				{
					SoundController.Instance.OnButtonClick();
					GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus [6]);
				}	
				break;
			}
        }
    }
    /// <summary>
    /// Applies the result of an external purchase or unlock. The switch either writes PlayerPrefs
    /// directly or picks a coin amount. Then the shop buttons are refreshed, any coins are added to
    /// the stored total, and an open store is closed.
    /// </summary>
    public void CallBackFromInterfaceHandler(eBUTTON_CALL_STATE _state, string _status)
    {
        print(_state);
        // Stays 0 for the unlock and ad cases, so only the coin-pack cases change the balance
        // below.
        int coins = 0;
        switch (_state)
        {
			case eBUTTON_CALL_STATE.RemoveAds:
				{
					PlayerPrefs.SetString ("NoAdsPurchase", "Success");
					break;
				}
			case eBUTTON_CALL_STATE.UnlockAllLevels:
				{
					PlayerPrefs.SetInt(GlobalVariables.sTotalUnlockedLevels,GlobalVariables.iTotalLevels);
					break;
				}
            case eBUTTON_CALL_STATE.UnlockAllVehicles:
                {
					UnlockAllTrains ();
					// The unlock popup is closed only if it is the current menu state; otherwise
					// only the saved data changes.
					if(GlobalVariables.mMenuState == eMENU_STATE.UnlockTrainsPopUp){
						CloseUnlockTrainPopUp();
					}
                    break;
                }
            case eBUTTON_CALL_STATE.UnlockAllLevelsAndVehicles:
                {
					PlayerPrefs.SetInt(GlobalVariables.sTotalUnlockedLevels,GlobalVariables.iTotalLevels);

					UnlockAllTrains ();
					if(GlobalVariables.mMenuState == eMENU_STATE.UnlockTrainsPopUp){
						CloseUnlockTrainPopUp();
					}

                    break;
                }
			case eBUTTON_CALL_STATE.MiniPack :
				{
					coins = GlobalVariables.iCoinsForMiniPack;
					break;
				}
			case eBUTTON_CALL_STATE.BoosterPack :
				{
					coins = GlobalVariables.iCoinsForBoosterPack;
					break;
				}
			case eBUTTON_CALL_STATE.SuperPack :
				{
					coins = GlobalVariables.iCoinsForSuperPack;
					break;
				}
			case eBUTTON_CALL_STATE.ProPack :
				{
					coins = GlobalVariables.iCoinsForProPack;
					break;
				}
			case eBUTTON_CALL_STATE.MegaPack :
				{
					coins = GlobalVariables.iCoinsForMegaPack;
					break;
				}
			case eBUTTON_CALL_STATE.UltraPack :
				{
					coins = GlobalVariables.iCoinsForUltraPack;
					break;
				}
        }
        // Finds the shop canvas by name and refreshes its buttons, so purchased items show their
        // new state.
        ButtonVisibilityForShopAndChangeText _shop = GameObject.Find("ShopCanvas").GetComponent<ButtonVisibilityForShopAndChangeText>();
        if (_shop)
        {
            _shop.CheckButtonVisibility();
        }
        if (coins > 0)
        {
            // Adds the pack to the stored balance. For example, a pack of 1000 with 500 stored
            // saves 1500, and the labels are then redrawn.
            coins += PlayerPrefs.GetInt(GlobalVariables.sTotalCoinsAvaliable);
            PlayerPrefs.SetInt(GlobalVariables.sTotalCoinsAvaliable,coins);
            SetCoinAndStarData();
        }
		// Any callback that arrives while the store is open returns the player to train selection.
		if(GlobalVariables.mMenuState == eMENU_STATE.Store){
			OnShopclose();
		}
    }
	/// <summary>
	/// Reads both totals fresh from PlayerPrefs; a missing key shows as 0.
	/// </summary>
	private void SetCoinAndStarData()
	{
		_tAvaliableCoinCount.text = string.Empty+PlayerPrefs.GetInt (GlobalVariables.sTotalCoinsAvaliable);
		_tAvaliableStarCount.text = string.Empty+PlayerPrefs.GetInt (GlobalVariables.sTotalStarsGained);
	}
    /// <summary>
    /// Refreshes only the coin label, hides the share popup, and restores TrainSelection at once,
    /// without the delayed ChnageState path.
    /// </summary>
    public void SetCoinAndClose()
    {
        _tAvaliableCoinCount.text = string.Empty + PlayerPrefs.GetInt(GlobalVariables.sTotalCoinsAvaliable);
		_sharepop.gameObject.SetActive (false);
        GlobalVariables.mMenuState = eMENU_STATE.TrainSelection;
    }

    /// <summary>
    /// Charges the one-based train's cost and unlocks it when the stored coins are enough;
    /// otherwise it opens the shop. For example, with 12,000 coins and a cost of 10,000, 2,000 is
    /// saved and that train's flag becomes '1'. An exact match is enough, because the test is
    /// &gt;=.
    /// </summary>
    private void OnBuyTrainClick()
    {
        int trainID = (GlobalVariables.i_CurrentTrainSelected+1);
		int neededCoins = getTrainCost (GlobalVariables.i_CurrentTrainSelected + 1);
		int availableCoins = PlayerPrefs.GetInt(GlobalVariables.sTotalCoinsAvaliable);
		if(availableCoins >= neededCoins)
        {
			availableCoins -= neededCoins;
			// OnUnlockTrain also raises the unlocked count and redraws the buy button before the
			// new balance is saved.
			OnUnlockTrain (trainID);
			PlayerPrefs.SetInt (GlobalVariables.sTotalCoinsAvaliable,availableCoins);
			SetCoinAndStarData ();
            CheckWhetherTrainUnlocked(trainID);
            SetVisibilityOfBuyButton(GlobalVariables.i_CurrentTrainSelected + 1);
            // Re-running the reconciliation lets buying the last locked train settle the
            // all-unlocked state and the achievement check.
            CheckAllTrainsUnlocked();
		}
        else
        {
			OnShopClick();
        }
    }

    /// <summary>
    /// Stores the target scene name in GlobalVariables.sSceneToBeLoaded and then loads
    /// LoadingScene. OnPlayClick uses the same pair with "LevelSelection".
    /// </summary>
    void OnBackButtonClick()
    {
		GlobalVariables.sSceneToBeLoaded = "MenuScene";
		Application.LoadLevel("LoadingScene");
    }
    /// <summary>
    /// Only true does anything: it queues TrainSelection in _state and applies it through a
    /// zero-delay Invoke, which runs later rather than inside this call.
    /// </summary>
    private void trainSelectionUIVisibility(bool isVisible)
    {
        if (isVisible)
        {
			_state = eMENU_STATE.TrainSelection;
			Invoke ("ChnageState", 0.0f);
        }
    }

    private void OnButtonClickForTrainChange()
    {
        mb_IsCameraRotationEnable = true;
    }
    /// <summary>
    /// Stops camera rotation and moves the camera to the selected train's front-view position,
    /// aimed at its engine target.
    /// </summary>
    private void SetCameraToCurrentlySelectedTrain()
    {
        mb_IsCameraRotationEnable = false;
        _cameraScr.ChangeTrainCamera(_selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected].TrainFrontViewCameraPos, _selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected].TrainEngineTarget);
    }

    /// <summary>
    /// Resets the neighbours on both sides of the selection, and only the existing one at either
    /// end. With iTotalTrainsAvalaiable at 10: selection 4 resets 3 and 5, selection 0 resets only
    /// 1, and selection 9 resets only 8.
    /// </summary>
    void ResetToOriginalPos()
    {
        if (GlobalVariables.i_CurrentTrainSelected > 0 && GlobalVariables.i_CurrentTrainSelected < GlobalVariables.iTotalTrainsAvalaiable - 1)
        {
            _selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected - 1].ResetToOriginalPos();
            _selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected + 1].ResetToOriginalPos();
        }
        else if (GlobalVariables.i_CurrentTrainSelected == 0)
        {
            _selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected + 1].ResetToOriginalPos();
        }
        else if (GlobalVariables.i_CurrentTrainSelected == GlobalVariables.iTotalTrainsAvalaiable - 1)
        {
            _selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected - 1].ResetToOriginalPos();
        }
    }

    /// <summary>
    /// Snaps the base's y rotation to the selected train's stored angle, keeping x and z, then
    /// starts moving that train to the centre.
    /// </summary>
    void setRotatingBaseToProperEntryRotation()
    {

        _CenterRotatingBase.localRotation = Quaternion.Euler(_CenterRotatingBase.localEulerAngles.x, _selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected].mf_AngleForTrain, _CenterRotatingBase.localEulerAngles.z);
        MoveTrainToCenterpart();
    }

    void MoveTrainToCenterpart()
    {
        GameObject obj = _selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected].gameObject;
        // The tween waits 0.25 s and then runs for 3 s. SetParentAndStartRotation is invoked at 3
        // s from now.
        iTween.MoveTo(obj, iTween.Hash("position", _centerPos, "time", 3.0f, "delay", 0.25f, "easetype", iTween.EaseType.easeInOutQuad));
        Invoke("SetParentAndStartRotation", 3.0f);
    }

    /// <summary>
    /// Attaches the centred train to the rotating base, turns on its CenterBaseRotation, and queues
    /// TrainSelection so clicks work again.
    /// </summary>
    void SetParentAndStartRotation()
    {

        _selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected].setParent(_CenterRotatingBase);
        _CenterRotatingBase.GetComponent<CenterBaseRotation>().enabled = true;
        trainSelectionUIVisibility(true);
    }
    /// <summary>
    /// previousTrainOffset points to the train that was centred before the change. Prev sets it to
    /// +1 and Next sets it to -1. For example, after Next moves the selection from 2 to 3, the train
    /// at 3 + (-1) = 2 is sent back.
    /// </summary>
    void setRotationBaseToTrainProperExitAniamtion()
    {
        // Stops the spin and turns the base over 1 s to the angle of the train that is leaving the
        // centre. The return move starts when that turn ends.
        _CenterRotatingBase.GetComponent<CenterBaseRotation>().enabled = false;
        iTween.RotateTo(_CenterRotatingBase.gameObject, iTween.Hash("y", _selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected + previousTrainOffset].mf_AngleForTrain, "time", 1.0f, "easetype", iTween.EaseType.linear, "islocal", true));
        Invoke("MoveTrainToItsPosition", 1f);
    }

    /// <summary>
    /// Detaches the leaving train and tweens it back to its _startPos. About 3.1 s later the entry
    /// sequence for the new selection starts, still reading previousTrainOffset as set by the last
    /// Next or Prev.
    /// </summary>
    void MoveTrainToItsPosition()
    {
        _selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected + previousTrainOffset].setParent(null);
        GameObject obj = _selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected + previousTrainOffset].gameObject;
        iTween.MoveTo(obj, iTween.Hash("position", _selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected + previousTrainOffset]._startPos, "time", 3.0f, "delay", 0.25f, "easetype", iTween.EaseType.easeInOutQuad));
        Invoke("setRotatingBaseToProperEntryRotation", 3.1f);
    }
    /// <summary>
    /// Defaults to +1 until the first Next or Prev sets it.
    /// </summary>
    int previousTrainOffset = 1;
    /// <summary>
    /// Steps back one train and clamps at 0. At the first train, only the clicks come back.
    /// </summary>
    void OnPrevClick()
    {
        GlobalVariables.i_CurrentTrainSelected--;
        if (GlobalVariables.i_CurrentTrainSelected < 0)
        {
            GlobalVariables.i_CurrentTrainSelected = 0;
            GlobalVariables.mMenuState = eMENU_STATE.TrainSelection;
            return;
        }
		// Past the clamp, the new model shows at once. The arrow buttons and the TrainSelection
		// state return 0.5 s later through SetButtonvisibilityInStart.
		HideAllTrains ();
        previousTrainOffset = 1;
        OnButtonClickForTrainChange();
        trainSelectionUIVisibility(false);

        Invoke("SetButtonvisibilityInStart", 0.5f);
    }

    /// <summary>
    /// Takes a one-based number; for example, SelectTrain(3) sets the selection to index 2 and
    /// draws that train's buy or play state. Unlike Next and Prev, it leaves mMenuState and the
    /// arrow buttons as they are.
    /// </summary>
    public void SelectTrain(int train)
    {
        GlobalVariables.i_CurrentTrainSelected = train - 1;
        OnButtonClickForTrainChange();
		Debug.Log ("Selected TrainId" + GlobalVariables.i_CurrentTrainSelected);
		HideAllTrains ();
        SetVisibilityOfBuyButton(train);
    }

    /// <summary>
    /// Steps forward one train and clamps at the last index, returning early with only the clicks
    /// brought back when already there.
    /// </summary>
    void OnNextClick()
    {
        GlobalVariables.i_CurrentTrainSelected++;
        if (GlobalVariables.i_CurrentTrainSelected >= GlobalVariables.iTotalTrainsAvalaiable)
        {
            GlobalVariables.i_CurrentTrainSelected = GlobalVariables.iTotalTrainsAvalaiable - 1;
            GlobalVariables.mMenuState = eMENU_STATE.TrainSelection;
            return;
        }
		// Same flow as Prev: the model switches now, and buttons and state come back after 0.5 s.
		HideAllTrains ();
        previousTrainOffset = -1;
        trainSelectionUIVisibility(false);
        Invoke("SetButtonvisibilityInStart", 0.5f);
        OnButtonClickForTrainChange();
    }

    /// <summary>
    /// Sets both the Image and the Button's interactable flag, so a hidden arrow also cannot be
    /// clicked. If iTotalTrainsAvalaiable were 1, index 0 matches the first branch and Next stays
    /// on.
    /// </summary>
    void SetVisibilityOfButtons()
    {
        if (GlobalVariables.i_CurrentTrainSelected == 0)
        {
            _NextButton.enabled = true;
            _PrevButton.enabled = false;
            _NextButton.gameObject.GetComponent<Button>().interactable = true;
            _PrevButton.gameObject.GetComponent<Button>().interactable = false;
        }
        else if (GlobalVariables.i_CurrentTrainSelected == GlobalVariables.iTotalTrainsAvalaiable - 1)
        {
            _NextButton.enabled = false;
            _PrevButton.enabled = true;
            _NextButton.gameObject.GetComponent<Button>().interactable = false;
            _PrevButton.gameObject.GetComponent<Button>().interactable = true;
        }
        else
        {
            _NextButton.enabled = true;
            _PrevButton.enabled = true;
            _NextButton.gameObject.GetComponent<Button>().interactable = true;
            _PrevButton.gameObject.GetComponent<Button>().interactable = true;
        }
    }

    /// <summary>
    /// Sets Animating again, in case this runs without going through the Play click, and then
    /// leaves through LoadingScene.
    /// </summary>
    void OnPlayClick()
    {
        mState = e_TRAINSELECTIONPAGE_sSTATE.Animating;
        GlobalVariables.sSceneToBeLoaded = "LevelSelection";
        Application.LoadLevel("LoadingScene");
    }
	/// <summary>
	/// Saves the full count and one '1' per train (ten '1' characters for ten trains), then redraws
	/// the current train's buttons and re-runs the reconciliation.
	/// </summary>
	public void UnlockAllTrains()
    {
        PlayerPrefs.SetInt(GlobalVariables.sTotalTrainsUnlocked,GlobalVariables.iTotalTrainsAvalaiable);
        
        string finalVal = string.Empty;
        for (int i = 0; i < GlobalVariables.iTotalTrainsAvalaiable; i++)
        {
            finalVal +="1";
        }
        PlayerPrefs.SetString(GlobalVariables.sTrainsUnlockedString, finalVal);
        CheckWhetherTrainUnlocked(GlobalVariables.i_CurrentTrainSelected + 1);
        SetVisibilityOfBuyButton(GlobalVariables.i_CurrentTrainSelected + 1);
        CheckAllTrainsUnlocked();
    }

    /// <summary>
    /// Reconciles the string and the count in both directions. A string of ten '1' characters
    /// forces the count to the total, and a count equal to the total writes that string back.
    /// Because the literal has ten characters, it only matches a ten-train setup. The achievement
    /// check runs on every call.
    /// </summary>
    void CheckAllTrainsUnlocked()
    {
        if (PlayerPrefs.GetString(GlobalVariables.sTrainsUnlockedString) == "1111111111")
        {
            PlayerPrefs.SetInt(GlobalVariables.sTotalTrainsUnlocked, GlobalVariables.iTotalTrainsAvalaiable);
        }
        if (PlayerPrefs.GetInt(GlobalVariables.sTotalTrainsUnlocked) == GlobalVariables.iTotalTrainsAvalaiable)
        {
            PlayerPrefs.SetString(GlobalVariables.sTrainsUnlockedString, "1111111111");
        }
        CheckForAchievements();
    }
    public bool CheckWhetherTrainUnlocked(int trainID)
    {
        // On a first run the key is seeded so that only the first flag is set, making train 1
        // count as unlocked.
        if (!PlayerPrefs.HasKey(GlobalVariables.sTrainsUnlockedString))
        {
            PlayerPrefs.SetString(GlobalVariables.sTrainsUnlockedString, "1000000000");
        }
        bool isUnlocked = false;
        string unlockedVals = PlayerPrefs.GetString(GlobalVariables.sTrainsUnlockedString);
        // trainID is one-based; Substring throws when trainID is below 1 or past the end of the
        // string.
        if (unlockedVals.Substring(trainID - 1, 1) == "1")
        {
            isUnlocked = true;
        }
        return isUnlocked;
    }

    /// <summary>
    /// Rebuilds the flag string with position trainID-1 set to '1' and raises the count by one,
    /// capped at the total. For example, '1100000000' with trainID 4 becomes '1101000000', and a
    /// count of 2 becomes 3. An already set flag returns early, so the count is never raised twice
    /// for one train.
    /// </summary>
    public void OnUnlockTrain(int trainID)
    {
        Debug.Log("Unlock train :: " + trainID);
        // Reads the key without seeding it, so it depends on an earlier CheckWhetherTrainUnlocked
        // or SetVisibilityOfBuyButton call having created it.
        string unlockedVals = PlayerPrefs.GetString(GlobalVariables.sTrainsUnlockedString);
        if (unlockedVals.Substring(trainID - 1, 1) == "1")
        {
            return;
        }
        string finalVal = string.Empty;
        for (int i = 0; i < unlockedVals.Length; i++)
        {
            if (i == (trainID - 1))
            {
                finalVal += "1";
            }
            else
            {
                finalVal += unlockedVals[i];
            }
        }
        unlockedVals = finalVal;
        int totalTrains = PlayerPrefs.GetInt(GlobalVariables.sTotalTrainsUnlocked);
        totalTrains++;
        if (totalTrains > GlobalVariables.iTotalTrainsAvalaiable)
            totalTrains = GlobalVariables.iTotalTrainsAvalaiable;
        Debug.Log(unlockedVals);
        PlayerPrefs.SetInt(GlobalVariables.sTotalTrainsUnlocked, totalTrains);
        PlayerPrefs.SetString(GlobalVariables.sTrainsUnlockedString, unlockedVals);
        SetVisibilityOfBuyButton(trainID);
    }
    /// <summary>
    /// Called from Start when FB.IsLoggedIn is true. It seeds the string if needed and sets only
    /// index 1, the second train. Unlike OnUnlockTrain, it leaves sTotalTrainsUnlocked and the
    /// buttons as they are.
    /// </summary>
    public void OnUnlockTraina()
    {
        if (!PlayerPrefs.HasKey(GlobalVariables.sTrainsUnlockedString))
        {
            PlayerPrefs.SetString(GlobalVariables.sTrainsUnlockedString, "1000000000");
        }
        string unlockedVals = PlayerPrefs.GetString(GlobalVariables.sTrainsUnlockedString);
        if (unlockedVals.Substring(1, 1) == "1")
        {
            return;
        }
        string finalVal = string.Empty;
        for (int i = 0; i < unlockedVals.Length; i++)
        {
            if (i == (1))
            {
                finalVal += "1";
            }
            else
            {
                finalVal += unlockedVals[i];
            }
        }
        unlockedVals = finalVal;
        PlayerPrefs.SetString(GlobalVariables.sTrainsUnlockedString, unlockedVals);

        Debug.Log(" aa :: : " + unlockedVals);
        

    }
    
    
    /// <summary>
    /// Shows the share popup, hides the unlock popup, and sets Sharepop so only closeShare is
    /// handled until it or SetCoinAndClose restores TrainSelection.
    /// </summary>
    void openpopup()
    {
        Debug.Log("open....");
        _sharepop.gameObject.SetActive(true);
        _UnlockPopUp.gameObject.SetActive(false);
		_sharepop.CallAllAnims ();
		GlobalVariables.mMenuState = eMENU_STATE.Sharepop;
    }
    /// <summary>
    /// Picks one of three layouts for a one-based trainID. An unlocked train shows Play and
    /// "Selected". Train 2, while locked and FB.IsLoggedIn is false, shows only the connect button.
    /// Any other locked train shows Buy with its price. The name, power type, gauge and output
    /// labels are then filled from the parallel arrays.
    /// </summary>
    void SetVisibilityOfBuyButton(int trainID)
    {
		_fconnect_btn.SetActive (false);
     
        // popupRaised starts as "qwe" and becomes "DONE" once the share popup is scheduled, so the
        // popup is scheduled at most once while that value stays saved.
        if (!PlayerPrefs.HasKey(GlobalVariables.popupRaised))
        {
            PlayerPrefs.SetString(GlobalVariables.popupRaised,"qwe");
        }
         if (!PlayerPrefs.HasKey(GlobalVariables.sTrainsUnlockedString))
        {
            PlayerPrefs.SetString(GlobalVariables.sTrainsUnlockedString, "1000000000");
        }
		string unlockedVals = PlayerPrefs.GetString(GlobalVariables.sTrainsUnlockedString);
		Debug.Log ("-------------qqq--- "+unlockedVals);
        if (CheckWhetherTrainUnlocked(trainID))
        {
            Debug.Log("aaa----qqqqqqqqqqq");
			_gBuyButton.enabled = false;
			_gPlayButton.enabled = true;
			_gPriceTag.enabled = true;
            _gPlayButton.gameObject.GetComponent<Button>().interactable = true;
            _gBuyButton.gameObject.GetComponent<Button>().interactable = false;
			_tTrainCost.text = "Selected";
            // Only train 2 triggers the one-time share popup, opened one second later.
            if (trainID == 2 && PlayerPrefs.GetString(GlobalVariables.popupRaised) == "qwe")
            {
				Debug.Log("aaa----qqqqqqqqqqq-------------");
                Invoke("openpopup",1.0f);
                PlayerPrefs.SetString(GlobalVariables.popupRaised, "DONE");
            }
            else if (PlayerPrefs.GetString(GlobalVariables.popupRaised) == "DONE")
            {
                Debug.Log("aaa----");
               
                _sharepop.gameObject.SetActive(false);
            }
            
            
        }
		else if(trainID == 2 && !FB.IsLoggedIn)
		{
			_gBuyButton.enabled = false;
            _gBuyText.enabled = false;
			_gPriceTag.enabled = false;
			_gPlayButton.enabled = false;
			_gPlayButton.gameObject.GetComponent<Button>().interactable = false;
			_gBuyButton.gameObject.GetComponent<Button>().interactable = false;
			_fconnect_btn.SetActive(true);
			_tTrainCost.text = string.Empty;
		}
        else
        {
			_gBuyButton.enabled = true;
			_gBuyText.enabled = true;
			_gPriceTag.enabled = true;
			_gPlayButton.enabled = false;
			_gPlayButton.gameObject.GetComponent<Button>().interactable = false;
			_gBuyButton.gameObject.GetComponent<Button>().interactable = true;
			string cost = string.Empty;
			// These price labels are literal strings, separate from the amounts getTrainCost
			// charges, so both must be changed together. Train 1 gets an empty label.
			switch(trainID)
			{
			case 1:
				{
					cost = string.Empty;
					break;
				}
			case 2:
				{
					cost = "5,000";
					break;
				}
			case 3:
				{
					cost = "10,000";
					break;
				}
			case 4:
				{
					cost = "15,000";
					break;
				}
			case 5:
				{
					cost = "20,000";
					break;
				}
			case 6:
				{
					cost = "30,000";
					break;
				}
			case 7:
				{
					cost = "45,000";
					break;
				}
			case 8:
				{
					cost = "60,000";
					break;
				}
			case 9:
				{
					cost = "1,00,000";
					break;
				}
			case 10:
				{
					cost = "1,50,000";
					break;
				}
			}
			_tTrainCost.text = string.Empty+cost;
        }
		Debug.Log ("train id" + trainID);
		// A trainID outside 1 to 10 throws here, because each array has ten entries.
		Train_name_txt.text = string.Empty+Train_names[trainID-1];
		Train_pType_txt.text = string.Empty+Train_ptype[trainID-1];
		Train_Guage_txt.text = string.Empty+Train_Guage[trainID-1];
		Train_pOut_txt.text = string.Empty+Train_pOut[trainID-1]+"KW";

        // Once the stored count reaches the total, the unlock-all button is hidden and disabled;
        // nothing in this class turns it back on.
        if (PlayerPrefs.GetInt(GlobalVariables.sTotalTrainsUnlocked) >= GlobalVariables.iTotalTrainsAvalaiable)
        {
            _gUnlockAllTrainButton.enabled = false;
            _gUnlockAllTrainButton.gameObject.GetComponent<Button>().interactable = false;
        }
    }
	/// <summary>
	/// Maps a one-based trainID to its cost in GlobalVariables. Any other value returns 0, which
	/// passes OnBuyTrainClick's coin check.
	/// </summary>
	private int getTrainCost(int trainID)
	{
		int cost = 0;
		switch (trainID) {
		case 1:
			{
				cost = GlobalVariables.iTrain1Cost;
				break;
			}
		case 2:
			{
				cost = GlobalVariables.iTrain2Cost;
				break;
			}
		case 3:
			{
				cost = GlobalVariables.iTrain3Cost;
				break;
			}
		case 4:
			{
				cost = GlobalVariables.iTrain4Cost;
				break;
			}
		case 5:
			{
				cost = GlobalVariables.iTrain5Cost;
				break;
			}
		case 6:
			{
				cost = GlobalVariables.iTrain6Cost;
				break;
			}
		case 7:
			{
				cost = GlobalVariables.iTrain7Cost;
				break;
			}
		case 8:
			{
				cost = GlobalVariables.iTrain8Cost;
				break;
			}
		case 9:
			{
				cost = GlobalVariables.iTrain9Cost;
				break;
			}
		case 10:
			{
				cost = GlobalVariables.iTrain10Cost;
				break;
			}
		}
		return cost;
	}

	/// <summary>
	/// Parks input at LevelSelection, hides the train canvas, reverses its animations, and resets
	/// the store scroll to x 254. 0.5 s later the shop animates in, and 1 s after that Store is
	/// applied.
	/// </summary>
	private void OnShopClick()
	{
        ButtonVisibilityForShopAndChangeText _shop = GameObject.Find("ShopCanvas").GetComponent<ButtonVisibilityForShopAndChangeText>();
        if (_shop)
        {
            _shop.CheckButtonVisibility();
        }
        _scrollContent.anchoredPosition = new Vector2(254, _scrollContent.anchoredPosition.y);
        GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
		_TrainSelectionUI.ReverseAll ();
        Invoke("SetShopSelectionAfterDelay", 0.5f);
		TrainSelection_Canvas.SetActive (false);
	}
	void SetShopSelectionAfterDelay()
	{
		_ShopPage.CallAllAnims ();
		_state = eMENU_STATE.Store;
		Invoke ("ChnageState", 1f);
		prev_btn.SetActive (false);
		Next_btn.SetActive (true);
	}
	/// <summary>
	/// The only place that applies _state. Each panel change queues its target and calls this after
	/// its animation delay.
	/// </summary>
	private void ChnageState()
	{
		GlobalVariables.mMenuState = _state;
        Debug.Log("State::" + _state);
	}

	/// <summary>
	/// Mirrors OnShopClick: the train canvas returns at once, its animations play after 0.75 s, and
	/// TrainSelection is applied 1 s after that.
	/// </summary>
	private void OnShopclose()
	{
		GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
		_ShopPage.ReverseAll ();
		Invoke ("SetTrainSelectionAfterDelay", 0.75f);
		TrainSelection_Canvas.SetActive (true);
	}
	void SetTrainSelectionAfterDelay()
	{
		_state  = eMENU_STATE.TrainSelection;
		_TrainSelectionUI.CallAllAnims ();
		Invoke ("ChnageState", 1f);
	}
    /// <summary>
    /// Restores TrainSelection on both paths. When some trains are still locked, it also increments
    /// the stored UnlockTrainPopUpCount, and a missing key counts from 0.
    /// </summary>
    private void CheckForUnlockPopUp()
    {
        if (PlayerPrefs.GetInt(GlobalVariables.sTotalTrainsUnlocked) == GlobalVariables.iTotalTrainsAvalaiable)
        {
            trainSelectionUIVisibility(true);
            return;
        }
        int count = PlayerPrefs.GetInt("UnlockTrainPopUpCount");
        count++;
        PlayerPrefs.SetInt("UnlockTrainPopUpCount",count);
        trainSelectionUIVisibility(true);
    }

    /// <summary>
    /// Uses the same delayed pattern for the unlock-all popup. Input is parked, the train UI is
    /// reversed, and the label takes the external handler's text for index 6. UnlockTrainsPopUp is
    /// applied 1.5 s later.
    /// </summary>
    private void ShowUnlockTrainPopUP()
    {
        GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
		_TrainSelectionUI.ReverseAll ();
        _AllTrainsText.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(6);
        Invoke("callTrainUnlockAfterDelay", 0.5f);
    }

	void callTrainUnlockAfterDelay()
	{
		_state = eMENU_STATE.UnlockTrainsPopUp;
		_UnlockPopUp.CallAllAnims ();
		Invoke ("ChnageState", 1f);
	}
	/// <summary>
	/// Reached from the purchase callback while the popup is current. TrainSelection returns 1.75 s
	/// later in total.
	/// </summary>
	private void CloseUnlockTrainPopUp()
	{
		GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
		_UnlockPopUp.ReverseAll ();
		Invoke ("SetTrainSelectionAfterDelay", 0.75f);
	}
}
