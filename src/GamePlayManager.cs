/*
 * Runs a single train-driving level and owns its whole HUD. It scores the run, counts stars, pays
 * rewards and moves between pause, fail, complete, exit, rate and share popups. Start looks up the
 * scene's UI objects by name, reads LevelData and spawns the chosen train. After that, Update
 * works only in the GamePlay and LevelComplete states. Almost every transition writes
 * GlobalVariables.mGameState and shows or hides a popup by toggling its Canvas, and OnButtonClick
 * sends each UI string to a handler based on that state. Timed steps use Invoke, and pauses set
 * Time.timeScale, so the order of these calls decides when the game freezes and resumes.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayManager : MonoBehaviour
{
    /// <summary>
    /// Singleton reference that other scripts use to reach this manager; Awake overwrites it, so
    /// the most recently awakened instance wins.
    /// </summary>
    public static GamePlayManager Instance = null;
    #region UnNeccry
    private float f_StartYPos;

    private float f_CurrentYPos;

    /// <summary>
    /// Holds the accelerator slider's current value, copied in OnAccelerometerSlider each GamePlay
    /// frame; Start resets it to 0.
    /// </summary>
    public float f_DiffInSpeed;

    public Text _gSpeed;



    public Text _WarningText;


    public Text _SpeedLimitText;


    [SerializeField]
    private Color _cColorForNormalText;

    [SerializeField]
    private Color _cColorForWaringText;

    public Slider _gAccelSlider;

    [SerializeField]
    private Slider _gDirectionChangeSlider;

    private LevelData _scrLevelData;
    #endregion
    /// <summary>
    /// Divisor for the level-complete count-up step, so a total is shown in about this many frames
    /// (100) unless the step is clamped up to 1.
    /// </summary>
    private float _fValIncrementSpeed = 100f;

    public float yLowerLimitOfAccel = 0.1f;


    public float yHigherLimitOfAccel = 0.35f;

    private float xLowerLimitOfDirectionChange = 0.05f;


    private float xHigherLimitOfDirectionChange = 0.23f;


    private Vector3 _AccelInputPos;


    private Transform _trainPos;


    /// <summary>
    /// Train prefabs indexed by GlobalVariables.i_CurrentTrainSelected; SetDataOnStart instantiates
    /// one, so the index must be inside this array.
    /// </summary>
    [SerializeField]
    private GameObject[] _DiffTrains;


    [HideInInspector]
    public bool mb_IsGameStarted;


     /// <summary>
     /// Chooses which platform side's characters and which train door points the station animation
     /// and cleanup use.
     /// </summary>
     [HideInInspector]
    public bool mb_IsStationLeftSide = true;


    [HideInInspector]
    public bool mb_IsTouchHasTexture;


    /// <summary>
    /// Sets the singleton before any Start runs, so other components can call
    /// GamePlayManager.Instance from their own Start.
    /// </summary>
    void Awake()
    {
        Instance = this;
    }

    
    bool isLightsOn;
    [HideInInspector]
    public GameObject _CurrentTrainObject;

    Image _SoundBtn;
    int xpToDisplay;
    int rewardsToDisplay;
    float speedOfUpdateScore;

    bool isHold;
    public bool mb_IsBreak;
    [SerializeField]
    Vector3 startButtonPos;
    Vector3 StartTouchPos;
    Vector3 CurrectTouchPos;
    public bool ActivateLiftBtn;
    public Sprite[] _SoundImgs;

    /// <summary>
    /// Clears instructions before SetDataOnStart, so any InstructionHandler starts from
    /// NoInstruction. It then marks the scene as gameplay and resets the speed, start flag and XP
    /// counters. mGameState is not set here; StartCraneGameplay or
    /// StartGamePlayAfterInitialCameraPos move it on later.
    /// </summary>
    void Start()
    {
        _trainPos = GameObject.Find("TrainPos").transform;
        ChangeInstructionState(e_INSTRUCTION_STATE.NoInstruction);

        GlobalVariables.mCurrentScene = eCURRENT_SCENE.GamePlay;
        SetDataOnStart();
        f_DiffInSpeed = 0f;
        mb_IsGameStarted = false;
        disableWaringingText();
        SoundController.Instance.playTrainCrowd();
        GAinedXp = 0;
        if (gameConfigs.mee)
        {
            gameConfigs.mee.runActions(gameConfigs.INGAME_page);
        }
        Debug.Log("-- " + transform.parent);
    }

    /// <summary>
    /// Every GameObject.Find here needs an active scene object with that exact name and component;
    /// a missing one leaves a null that later code dereferences.
    /// </summary>
    void SetDataOnStart()
    {
        _gAccelSlider = GameObject.Find("Accelerometer").GetComponent<Slider>();
        _gDirectionChangeSlider = GameObject.Find("DirectionChangeSlider").GetComponent<Slider>();
        _WarningText = GameObject.Find("WarningText").GetComponent<Text>();
        _gSpeed = GameObject.Find("SpeedText").GetComponent<Text>();
        _XPText = GameObject.Find("XPGained").GetComponent<Text>();
        _SoundBtn = GameObject.Find("Sound").GetComponent<Image>();

        _LevelComplete = GameObject.Find("LevelComplete").GetComponent<ButtonAnims>();
        _LevelFailed = GameObject.Find("LevelFailed").GetComponent<ButtonAnims>();
        _Pause = GameObject.Find("PausePopUp").GetComponent<ButtonAnims>();
        _GamePlayUI = GameObject.Find("GamePlayUICanvas").transform;
        _ExitPopUp = GameObject.Find("ExitCanvas").GetComponent<ButtonAnims>();
        _RatePopUp = GameObject.Find("RateCanvas").GetComponent<ButtonAnims>();
        _SharePopUp = GameObject.Find("ShareCanvas").GetComponent<ButtonAnims>();

        _star1 = GameObject.Find("Star1");
        _star2 = GameObject.Find("Star2");
        _star3 = GameObject.Find("Star3");

        _LC_S1 = GameObject.Find("LC_Star1");
        _LC_S2 = GameObject.Find("LC_Star2");
        _LC_S3 = GameObject.Find("LC_Star3");

        // The results-screen stars start hidden and the XP labels empty; SetXPandStarsCount fills
        // them in only when the level is completed.
        _LC_S1.GetComponent<Image>().enabled = false;
        _LC_S2.GetComponent<Image>().enabled = false;
        _LC_S3.GetComponent<Image>().enabled = false;
        
        _LC_XP1 = GameObject.Find("LC_XP1");
        _LC_XP2 = GameObject.Find("LC_XP2");
        _LC_XP3 = GameObject.Find("LC_XP3");

        _LC_XP1.GetComponent<Text>().text = string.Empty;
        _LC_XP2.GetComponent<Text>().text = string.Empty;
        _LC_XP3.GetComponent<Text>().text = string.Empty;

        _LC_XP = GameObject.Find("LC_XPEarned");
        _LC_Rewards = GameObject.Find("LC_RewardEarned");
        _LC_XP.GetComponent<Text>().text = string.Empty;
        _LC_Rewards.GetComponent<Text>().text = string.Empty;
        _LF_Title = GameObject.Find("LF_Title");
        _PauseLevelNo = GameObject.Find("CurrentLevel");

        // All popups start with their Canvas disabled rather than their GameObject deactivated, so
        // their scripts stay alive and GameObject.Find above could still locate them.
        SetInviisbleLayer(_LevelComplete.transform);
        SetInviisbleLayer(_LevelFailed.transform);
        SetInviisbleLayer(_Pause.transform);
        SetInviisbleLayer(_ExitPopUp.transform);
        SetInviisbleLayer(_SharePopUp.transform);
        SetInviisbleLayer(_RatePopUp.transform);

        // LevelData supplies the level number, per-station time limits, XP thresholds for one to
        // three stars and coin rewards.
        _scrLevelData = GameObject.Find("LevelData").GetComponent<LevelData>();
        GlobalVariables.iCurrentLevel = _scrLevelData.mi_Level;
        // _iStationNo is 0 here, so the timer starts with the first station's limit;
        // CheckForLevelComplete loads each later station's limit.
        GameTimerHandler.Instance.UpdateTime(_scrLevelData.mf_TimeInSec[_iStationNo]);
        // Level 1 leaves the timer stopped here, so its tutorial steps are not timed; every other
        // level starts counting at once.
        if (GlobalVariables.iCurrentLevel != 1)
        {
            GameTimerHandler.Instance.isStartUpdate = true;
        }
        requiredXP1 = _scrLevelData.mi_XPRequired1;
        requiredXP2 = _scrLevelData.mi_XPRequired2;
        requiredXP3 = _scrLevelData.mi_XPRequired3;
        Debug.Log("Xps : " + requiredXP1 + " : " + requiredXP2 + " : " + requiredXP3);
 
        // Spawns the selected train and snaps it to the TrainPos marker's position and rotation.
        _CurrentTrainObject = Instantiate(_DiffTrains[GlobalVariables.i_CurrentTrainSelected]);
        _CurrentTrainObject.transform.position = _trainPos.position;
        _CurrentTrainObject.transform.rotation = _trainPos.rotation;

        isLightsOn = false;
        CheckSoundImage();
    }

    Sprite getTextureForCurrentLevel()
    {
        Sprite _spr = new Sprite();
        return _spr;
    }

    /// <summary>
    /// Only GamePlay and LevelComplete do per-frame work; Pause, Station, Instruction and popup
    /// states leave driving, scoring and input idle. Within GamePlay the order is speed and sound,
    /// then slider input, then XP, then track switching.
    /// </summary>
    void Update()
    {
        if (GlobalVariables.mGameState == eGAME_STATE.GamePlay)
        {
            UpdatedSpeed();
            TouchHandler();
            OnUpdatedXPValues();
            OnDirectionChangeSlider();
        }
        else if (GlobalVariables.mGameState == eGAME_STATE.LevelComplete)
        {
            LevelCompleteUpdate();
        }
    }

    /// <summary>
    /// Counts the shown XP and coins up toward their totals in steps of total /
    /// _fValIncrementSpeed, at least 1. The last step is clamped to the total. Example: 1250 XP
    /// moves 12 per frame and ends on exactly 1250.
    /// </summary>
    void LevelCompleteUpdate()
    {
        if (xpToDisplay < mi_XPPoint)
        {
            xpToDisplay = xpToDisplay + Mathf.Max(1, (int)(mi_XPPoint / _fValIncrementSpeed));
            if (xpToDisplay > mi_XPPoint)
            {
                xpToDisplay = mi_XPPoint;
            }
            _LC_XP.GetComponent<Text>().text = "" + xpToDisplay;
        }
        // Coins count up the same way as XP; for example 50 coins give a step of max(1, 0) = 1, so
        // the count takes 50 frames.
        if (rewardsToDisplay < coinsColledted)
        {
            rewardsToDisplay = rewardsToDisplay + Mathf.Max(1, (int)(coinsColledted / _fValIncrementSpeed));
            if (rewardsToDisplay > coinsColledted)
            {
                rewardsToDisplay = coinsColledted;
            }
            _LC_Rewards.GetComponent<Text>().text = "" + rewardsToDisplay;
        }
    }

    

    /// <summary>
    /// The accelerator slider is read every GamePlay frame whether or not there is a touch; only
    /// the first touch is passed on.
    /// </summary>
    void TouchHandler()
    {
        OnAccelerometerSlider();
        if (Input.touchCount > 0)
        {
            Touch touch = Input.touches[0];
            CheckForInputs(touch.position, touch.phase);
        }
       
    }

    void CheckForInputs(Vector3 _touchPos, TouchPhase _touchPhase)
    {
    }

    /// <summary>
    /// While a tutorial is running, the slider is read only at the Accelration step, so the train
    /// cannot be driven during other instruction screens.
    /// </summary>
    void OnAccelerometerSlider()
    {
        if (_gAccelSlider)
        {
            if (!IsInstructionAvlaiable || (IsInstructionAvlaiable && GlobalVariables.mInsState == e_INSTRUCTION_STATE.Accelration))
            {
                f_DiffInSpeed = _gAccelSlider.value;
                // Pushing the slider past halfway counts as completing the acceleration lesson and
                // moves the tutorial to the Break step.
                if (IsInstructionAvlaiable && f_DiffInSpeed > 0.5f)
                {
                    ChangeInstructionState(e_INSTRUCTION_STATE.Break);
                }
            }
        }
    }

    /// <summary>
    /// Does nothing until a track changer has asked for a direction with ResetDirectionChangeValue.
    /// </summary>
    void OnDirectionChangeSlider()
    {
        if (mDirectionToChange == eDIRECTION_TO_CHANGE.None)
        {
            return;
        }

        // Values between -0.1 and 0.1 are a dead zone; for example 0.25 means Right and -0.3 means
        // Left, and each is applied only if it matches the direction asked for.
        if (_gDirectionChangeSlider.value > 0.1f)
        {
            CalculateDirectionChange(eDIRECTION_TO_CHANGE.Right);
        }
        else if (_gDirectionChangeSlider.value < -0.1f)
        {
            CalculateDirectionChange(eDIRECTION_TO_CHANGE.Left);
        }
    }

    public void OnAccelSliderClick()
    {

    }

    /// <summary>
    /// Lets the slider's UI event apply a switch immediately instead of waiting for the next
    /// Update.
    /// </summary>
    public void OnDirectionChnageSliderClick()
    {
        OnDirectionChangeSlider();
    }

    /// <summary>
    /// Central handler for every UI button: the same string acts differently depending on
    /// mGameState, and strings that do not match the current state are ignored. Most branches play
    /// the click sound, and some gameplay buttons are blocked while a tutorial step is showing.
    /// </summary>
    public void OnButtonClick(string _str)
    {
        switch (GlobalVariables.mGameState)
        {
            // The crane tutorial advances on any button press: ForwardAndBackword goes to
            // LeftAndRight, and LeftAndRight, Lift or Drop end it with NoInstruction.
            case eGAME_STATE.InitialDelay:
                {
                    if (IsCraneInstructionsAvailable || GlobalVariables.mInsState == e_INSTRUCTION_STATE.ForwardAndBackword)
                    {
                        if (IsCraneInstructionsAvailable)
                        {
                            if (GlobalVariables.mInsState == e_INSTRUCTION_STATE.ForwardAndBackword)
                            {
                                ChangeInstructionState(e_INSTRUCTION_STATE.LeftAndRight);
                            }
                            else if (GlobalVariables.mInsState == e_INSTRUCTION_STATE.LeftAndRight)
                            {
                                ChangeInstructionState(e_INSTRUCTION_STATE.NoInstruction);
                            }
                                // added for liftbutton textures
                            else if (GlobalVariables.mInsState == e_INSTRUCTION_STATE.Lift)
                            {
                                ChangeInstructionState(e_INSTRUCTION_STATE.NoInstruction);
                            }
                            else if (GlobalVariables.mInsState == e_INSTRUCTION_STATE.Drop)
                            {
                                ChangeInstructionState(e_INSTRUCTION_STATE.NoInstruction);
                            }
                        }
                    }
                    break;
                }
            case eGAME_STATE.GamePlay:
                {
                    // Outside a tutorial this only cycles the camera. At the tutorial's
                    // CameraButton step, if the sub state is already free-hand it becomes driver
                    // mode and the step repeats; otherwise the view is set to 3, so the cycle
                    // below wraps to 0 (free-hand), and the tutorial moves to TimeForLevels.
                    if (_str == "CameraButton")
                    {
                        if (!IsInstructionAvlaiable || (IsInstructionAvlaiable && GlobalVariables.mInsState == e_INSTRUCTION_STATE.CameraButton))
                        {
                            SoundController.Instance.OnButtonClick();
                            if (IsInstructionAvlaiable)
                            {
                                if (GlobalVariables.mInsSubState == e_INSTRUCTION_STATE.CameraFreeHandMode)
                                {
                                    GlobalVariables.mInsSubState = e_INSTRUCTION_STATE.CameraDriverMode;
                                    ChangeInstructionState(e_INSTRUCTION_STATE.CameraButton);
                                }
                                else
                                {
                                    iCameraCurrentView = 3;
                                    GlobalVariables.mInsSubState = e_INSTRUCTION_STATE.CameraFreeHandMode;
                                    ChangeInstructionState(e_INSTRUCTION_STATE.TimeForLevels);
                                    Debug.LogError("aaa ");
                                }
                            }
                            OnChangeCameraButtonClick();
                        }
                    }
                    else if (_str == "Horn")
                    {
                        if (!IsInstructionAvlaiable || (IsInstructionAvlaiable && GlobalVariables.mInsState == e_INSTRUCTION_STATE.Horn))
                        {
                            OnHornClick();
                        }
                    }
                    else if (_str == "InsOkButton")
                    {
                        SoundController.Instance.OnButtonClick();
                        // Each OK press moves the information tutorial one step: TimeForLevels,
                        // SpeedLimit, Speed, XpPoints, then Accelration, where the slider takes
                        // over.
                        if (GlobalVariables.mInsState == e_INSTRUCTION_STATE.TimeForLevels)
                        {
                            ChangeInstructionState(e_INSTRUCTION_STATE.SpeedLimit);
                        }
                        else if (GlobalVariables.mInsState == e_INSTRUCTION_STATE.SpeedLimit)
                        {
                            ChangeInstructionState(e_INSTRUCTION_STATE.Speed);
                        }
                        else if (GlobalVariables.mInsState == e_INSTRUCTION_STATE.Speed)
                        {
                            ChangeInstructionState(e_INSTRUCTION_STATE.XpPoints);
                        }
                        else if (GlobalVariables.mInsState == e_INSTRUCTION_STATE.XpPoints)
                        {
                            ChangeInstructionState(e_INSTRUCTION_STATE.Accelration);
                        }
    
                    }
                    else if (_str == "PauseButton")
                    {
                        // Pause, lights and back are refused while any instruction is shown, so a
                        // tutorial cannot be left halfway through.
                        if (!IsInstructionAvlaiable)
                        {
                            OnPauseClick();
                            SoundController.Instance.OnButtonClick();
                        }
                    }
                    else if (_str == "Light")
                    {
                        if (!IsInstructionAvlaiable)
                        {
                            // Toggles the stored light state and pushes the new value to the
                            // train.
                            isLightsOn = !isLightsOn;
                            SoundController.Instance.OnButtonClick();
                            TrainMovementScript.Instance.SetLights(isLightsOn);
                        }
                    }
                    else if (_str == "UnityBackButton")
                    {
                        if (!IsInstructionAvlaiable)
                        {
                            SoundController.Instance.OnButtonClick();
                            OnShowExitPopUp(eGAME_STATE.GamePlay);
                        }
                    }
                    break;
                }
            // Results-screen buttons; NextLevel, Retry and Home each load a scene through
            // LoadingScene, and the back button opens the exit popup with LevelComplete as the
            // state to return to.
            case eGAME_STATE.LevelComplete:
                {
                    if (_str == "NextLevel")
                    {
                        OnNextLevelClick();
                        SoundController.Instance.OnButtonClick();
                    }
                    else if (_str == "Retry")
                    {
                        OnRetryClick();
                        SoundController.Instance.OnButtonClick();
                    }
                    else if (_str == "Home")
                    {
                        OnHomeClick();
                        SoundController.Instance.OnButtonClick();
                    }
                    else if ( _str == "UnityBackButton")
                    {
                        SoundController.Instance.OnButtonClick();
                        OnShowExitPopUp(eGAME_STATE.LevelComplete);
                    }
                    else if (_str == "MoreGames")
                    {
                        SoundController.Instance.OnButtonClick();
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames);
                    }
                    else if (_str == "Share")
                    {
                        Debug.Log("share clicked ");
                        SoundController.Instance.OnButtonClick();
                        OnShareButtonInPopUpClick();
                    }

                    break;
                }
            case eGAME_STATE.LevelFailed:
                {
                    if (_str == "Retry")
                    {
                        SoundController.Instance.OnButtonClick();
                        OnRetryClick();
                    }
                    else if (_str == "Home")
                    {
                        OnHomeClick();
                        SoundController.Instance.OnButtonClick();
                    }
                    else if (_str == "UnityBackButton")
                    {
                        SoundController.Instance.OnButtonClick();
                        OnShowExitPopUp(eGAME_STATE.LevelFailed);
                    }
                    break;
                }
            // Both buttons restore normal time, which SetDelayOnPause froze when the trigger
            // instruction appeared, and clear the instruction.
            case eGAME_STATE.Instruction:
                {
                    if (_str == "InsOkButton")
                    {
                        SoundController.Instance.OnButtonClick();
                        Time.timeScale = 1f;
                        GlobalVariables.mGameState = eGAME_STATE.GamePlay;
                        ChangeInstructionState(e_INSTRUCTION_STATE.NoInstruction);
                    }
                    else if (_str == "Halt")
                    {
                        SoundController.Instance.OnButtonClick();
						Time.timeScale=1f;
                        print("Halt");
                        GlobalVariables.mGameState = eGAME_STATE.GamePlay;
                        ChangeInstructionState(e_INSTRUCTION_STATE.NoInstruction);
                    }
                    break;
                }
            // Resume and the back button both close the pause popup; Sound flips the stored sound
            // setting and refreshes the button's sprite to match.
            case eGAME_STATE.Pause:
                {
                    if (_str == "Resume")
                    {
                        SoundController.Instance.OnButtonClick();
                        ClosePausePopUp();
                    }
                    else if (_str == "Retry")
                    {
                        SoundController.Instance.OnButtonClick();
                        OnRetryClick();
                    }
                    else if (_str == "Sound")
                    {
                        SoundController.Instance.OnButtonClick();
                        SoundController.Instance.ChangeSoundState();
                        CheckSoundImage();
                    }
                    else if (_str == "Home")
                    {
                        SoundController.Instance.OnButtonClick();
                        OnHomeClick();
                    }
                    else if (_str =="UnityBackButton")
                    {
                        SoundController.Instance.OnButtonClick();
                        ClosePausePopUp();
                    }
                    else if (_str == "MoreGames")
                    {
                        SoundController.Instance.OnButtonClick();
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames);
                    }
                    break;
                }
            // Rate, Cancel, Later and back all end in CloseRatePopUp, which leaves for train
            // selection.
            case eGAME_STATE.Rate:
                {
                    if (_str == "UnityBackButton")
                    {
                        SoundController.Instance.OnButtonClick();
                        CloseRatePopUp();
                    }
                    else if (_str == "Rate")
                    {
                        SoundController.Instance.OnButtonClick();
                        OnRateClick();
                    }
                    else if (_str == "Cancel")
                    {
                        SoundController.Instance.OnButtonClick();
                        OnCancelRateClick();
                    }
                    else if (_str == "Later")
                    {
                        SoundController.Instance.OnButtonClick();
                        OnLaterClick();
                    }
                    break;
                }
            case eGAME_STATE.ExitPopUp:
                {
                    // Cancels the freeze that OnShowExitPopUp schedules 0.5 s after opening from
                    // gameplay, so answering quickly does not stop time after the popup has
                    // closed.
                    CancelInvoke("makedelaypause");
                    if (_str == "Exit")
                    {
                        // When the popup was opened during driving, Exit counts as failing the
                        // level rather than leaving the game.
                        if (InPlayArea)
                        {
                            ShowFailRef();
                        }
                        else
                        {
                            OnExitClick();
                        }
                    }
                    else if (_str == "PlayOn" || _str == "UnityBackButton")
                    {
                        // From driving, PlayOn resumes the level; from the results or fail screen,
                        // it brings that screen back.
                        if (InPlayArea)
                        {
                            Instance.CloseExit();
                        }
                        else
                        {
                            OnPlayOnClick();
                        }
                        SoundController.Instance.OnButtonClick();
                    }
                    break;
                }
            case eGAME_STATE.Share:
                {
                    if (_str == "UnityBackButton")
                    {
                        SoundController.Instance.OnButtonClick();
                        OnShareCancelClick();
                    }
                    else if (_str == "Share")
                    {
                        SoundController.Instance.OnButtonClick();
                        OnShareButtonInPopUpClick();
                    }
                    else if (_str == "Cancel")
                    {
                        SoundController.Instance.OnButtonClick();
                        OnShareCancelClick();
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// A stored sound value of 1 shows sprite 1; any other value, including the 0 PlayerPrefs
    /// returns for a missing key, shows sprite 0, so _SoundImgs needs at least two entries.
    /// </summary>
    public void CheckSoundImage()
    {
        if (PlayerPrefs.GetInt(GlobalVariables.sSoundsString) == 1)
        {
            _SoundBtn.sprite = _SoundImgs[1];
        }
        else
        {
            _SoundBtn.sprite = _SoundImgs[0];
        }

    }

    /// <summary>
    /// Cycles the player camera through views 0 to 3 and wraps back to 0; a static camera set by
    /// OnStaticCameraEntry blocks cycling until OnStaticCameraExit.
    /// </summary>
    public void OnChangeCameraButtonClick()
    {
        if (isStaticCamera)
        {
            return;
        }
        // The camera slider is turned on only for the move from view 3 to view 0 (free-hand);
        // every other step turns it off.
        if (iCameraCurrentView == 3)
        {
            LevelEnabler.mee.Camslider.SetActive(true);
        }
        else
        {
            LevelEnabler.mee.Camslider.SetActive(false);
        }
        iCameraCurrentView++;
        if (iCameraCurrentView > 3)
        {
            iCameraCurrentView = 0;
        }
        if (iCameraCurrentView == 0)
        {
            GlobalVariables.mCameraMode = e_CAMERA_MODE.FreeHandView;
        }
        else if (iCameraCurrentView == 1)
        {
            GlobalVariables.mCameraMode = e_CAMERA_MODE.DriverView;
        }
        else if (iCameraCurrentView == 2)
        {
            GlobalVariables.mCameraMode = e_CAMERA_MODE.TrainFrontView;
        }
        else if (iCameraCurrentView == 3)
        {
            GlobalVariables.mCameraMode = e_CAMERA_MODE.TrainFullView;
        }
        CameraSmoothFollowWithRotation.Instance.SetTargetForCameraToFollow();
    }

    /// <summary>
    /// Sets a view by tag without cycling. It accepts the four player views plus 4 (station), 9
    /// (goods falling) and 10 (crash). Any other tag keeps the previous camera mode but still asks
    /// the camera to re-target.
    /// </summary>
    void SetCameraBasedOnTag(int tag)
    {
        iCameraCurrentView = tag;
        if (iCameraCurrentView == 0)
        {
            GlobalVariables.mCameraMode = e_CAMERA_MODE.FreeHandView;
        }
        else if (iCameraCurrentView == 1)
        {
            GlobalVariables.mCameraMode = e_CAMERA_MODE.DriverView;
        }
        else if (iCameraCurrentView == 2)
        {
            GlobalVariables.mCameraMode = e_CAMERA_MODE.TrainFrontView;
        }
        else if (iCameraCurrentView == 3)
        {
            GlobalVariables.mCameraMode = e_CAMERA_MODE.TrainFullView;
        }
        else if (iCameraCurrentView == 4)
        {
            GlobalVariables.mCameraMode = e_CAMERA_MODE.StationView;
        }
        else if (iCameraCurrentView == 9)
        {
            GlobalVariables.mCameraMode = e_CAMERA_MODE.GoodsFallDownView;
        }
        else if (iCameraCurrentView == 10)
        {
            GlobalVariables.mCameraMode = e_CAMERA_MODE.CrashView;
        }
        CameraSmoothFollowWithRotation.Instance.SetTargetForCameraToFollow();
    }

    public int iCameraCurrentView;
    #region Speed
    /// <summary>
    /// Switches engine sounds once per speed band, using the static flags to avoid restarting a
    /// clip every frame. At 50 or above the fast sound plays. From 1 to 49 the slow sound plays and
    /// arms crowdSnd. At 0 or below the idle sound plays, but only once the train has been through
    /// the slow band.
    /// </summary>
    void UpdatedSpeed ()
    { 
        if (TrainMovementScript.Instance.m_fTrainSpeed >= 50 && !goingSpeed)
        {
            SoundController.Instance.TrainFastSound();
            goingSpeed = true;
            goingSlow = false;
        }
        else if (TrainMovementScript.Instance.m_fTrainSpeed >= 1 && TrainMovementScript.Instance.m_fTrainSpeed <= 49 && !goingSlow)
        {
            SoundController.Instance.TrainSlowSound();
            goingSlow = true;
            goingSpeed = false;
            crowdSnd = true;
            
        }
        else if (TrainMovementScript.Instance.m_fTrainSpeed <= 0 && crowdSnd)
        {
            crowdSnd = false;
            SoundController.Instance.playTrainidle();
            
            goingSlow = false;
            goingSpeed = false;
        }


        
        if (TrainMovementScript.Instance)
        {
            _gSpeed.text = "" + TrainMovementScript.Instance.m_fTrainSpeed;
            // The speed readout turns the warning colour whenever speed exceeds the limiter value;
            // for example 62 against a limit of 60 shows warning, and 60 shows normal.
            if (TrainMovementScript.Instance.m_fTrainSpeed > TrainMovementScript.Instance.m_iSpeedLimiterValue)
            {
                _gSpeed.color = _cColorForWaringText;
            }
            else
            {
                _gSpeed.color = _cColorForNormalText;
            }
        }
        else
        {
            _gSpeed.text = "" + 0;
        }
    }

    /// <summary>
    /// These flags are static, so their values persist across scene loads until the next band
    /// change overwrites them.
    /// </summary>
    public static bool goingSlow = false;
    public static bool goingSpeed = false;
    public static bool crowdSnd = false;

    #endregion

    #region Messages
    /// <summary>
    /// Resets the label to its anchor, floats it 400 units up over 1.5 s and clears it after the
    /// same 1.5 s.
    /// </summary>
    public void SetWarningText(string _str, Color _color)
    {
        _WarningText.text = _str;
        _WarningText.gameObject.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        OnWarningTextYPosition = _WarningText.gameObject.transform.position.y;
        iTween.MoveTo(_WarningText.gameObject, iTween.Hash("y", OnWarningTextYPosition + 400f, "time", 1.5f, "easetype", iTween.EaseType.linear));
        _WarningText.color = _color;
        Invoke("disableWaringingText", 1.5f);
    }

    void disableWaringingText()
    {
        _WarningText.text = string.Empty;
        _WarningText.gameObject.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
    }

    public void SetSpeedLimit(int speedLimit)
    {
        Debug.LogError(transform.parent + "   gm");
        LevelEnabler.mee._SpeedLimitText.text = string.Empty + speedLimit;
    }
    /// <summary>
    /// Signal penalty of 100 XP, floored at 0; for example 60 XP becomes 0, not -40. Star
    /// visibility is then recalculated.
    /// </summary>
    public void OnSignalBroke()
    {
        SetWarningText("Signal broke " + "-100xp", Color.red);
        mi_XPPoint -= 100;
        if (mi_XPPoint <= 0)
        {
            mi_XPPoint = 0;
        }
        calculateStarsCountInUpdate();
    }
    private float OnWarningTextYPosition;

    [HideInInspector]
    bool mb_HornEnabled = false;

    [SerializeField]
    GUITexture _gHornImg;

    /// <summary>
    /// Passing true opens a horn window; passing false while it is still open means the horn was
    /// missed, which costs 100 XP floored at 0. Closing a window after the horn was used costs
    /// nothing, because OnHornClick already cleared the flag.
    /// </summary>
    public void OnResetHornBool(bool isEnable)
    {
        if (!isEnable && mb_HornEnabled)
        {
            SetWarningText("- 100" + "XP", Color.red);
            mi_XPPoint -= 100;
            if (mi_XPPoint <= 0)
            {
                mi_XPPoint = 0;
            }
            calculateStarsCountInUpdate();
        }
        mb_HornEnabled = isEnable;
    }
    /// <summary>
    /// Works only inside an open horn window: it grants 250 XP once and closes the window, so
    /// repeated presses score nothing.
    /// </summary>
    public void OnHornClick()
    {
        if (!mb_HornEnabled)
        {
            return;
        }
        mb_HornEnabled = false;
        mi_XPPoint += 250;
        calculateStarsCountInUpdate();
        SetWarningText("250" + "XP", Color.white);
    }
    #endregion

    public eDIRECTION_TO_CHANGE mDirectionToChange;
    int mi_DirectionChangeArrayVal;
    [SerializeField]
    TrackChangeHandler[] _scrTrackChangeHandlerInOrder;
    /// <summary>
    /// Arms the next track switch; OnDirectionChangeSlider ignores input while this is None.
    /// </summary>
    public void ResetDirectionChangeValue(eDIRECTION_TO_CHANGE changeInDirection)
    {
        mDirectionToChange = changeInDirection;
    }

    /// <summary>
    /// Track changers fire strictly in array order, one for each armed request. A matching swipe
    /// triggers the current changer, moves to the next one and disarms, so a held slider cannot
    /// trigger two switches. Once the index reaches the array length, further swipes do nothing.
    /// </summary>
    void CalculateDirectionChange(eDIRECTION_TO_CHANGE swipedDirection)
    {
        if (mDirectionToChange == swipedDirection && mi_DirectionChangeArrayVal < _scrTrackChangeHandlerInOrder.Length)
        {
            _scrTrackChangeHandlerInOrder[mi_DirectionChangeArrayVal].OnChangeTrackClick();
            mi_DirectionChangeArrayVal++;
            mDirectionToChange = eDIRECTION_TO_CHANGE.None;
        }
    }

    [SerializeField]
    Collider[] _StationTrigger;

    [SerializeField]
    GameObject[] _StationRoadBlocker;
    int _iStationNo = 0;
    int cameraOldTag;
    bool isStaticCamera;
    /// <summary>
    /// Saves the current view so OnStaticCameraExit can restore it. With a transform the camera
    /// locks on it in BridgeView_1 mode; without one it uses DriverView mode.
    /// </summary>
    public void OnStaticCameraEntry(Transform _transform = null)
    {
        isStaticCamera = true;
        cameraOldTag = iCameraCurrentView;
        if (_transform != null)
        {
            CameraSmoothFollowWithRotation.Instance.SetCameraToStatic(_transform, e_CAMERA_MODE.BridgeView_1);
        }
        else
        {
            CameraSmoothFollowWithRotation.Instance.SetCameraToStatic(_transform, e_CAMERA_MODE.DriverView);
        }
    }

    /// <summary>
    /// Clears the static lock and restores the saved view through SetCameraBasedOnTag, so the
    /// player can cycle cameras again.
    /// </summary>
    public void OnStaticCameraExit()
    {
        isStaticCamera = false;
        iCameraCurrentView = cameraOldTag;
        SetCameraBasedOnTag(iCameraCurrentView);
    }

    /// <summary>
    /// The static LevelEnabler.LFAiled flag makes only the first call per fail count, and it is set
    /// before the state check. The rest runs only if mGameState is already LevelFailed, as
    /// ShowFailRef sets it before calling.
    /// </summary>
    public void OnLevelFailed()
    {
        if(LevelEnabler.LFAiled == true)
        {
            return;
        }

        Debug.Log("fail.....");

        LevelEnabler.LFAiled = true;
        // Falling goods get view 9 and any other fail gets crash view 10. The popup follows 0.5 s
        // later so the failure can be seen first.
        if (GlobalVariables.mGameState == eGAME_STATE.LevelFailed)
        {
            if (mb_isGoodsFall)
            {
                SetCameraBasedOnTag(9);
            }
            else
            {
                SetCameraBasedOnTag(10);
            }
            SoundController.Instance.PlayLevelFailed();
            GlobalVariables.mGameState = eGAME_STATE.LevelFailed;
            Invoke("EnableLevelFailedPopUp", 0.5f);
            mb_IsBreak = true;
        }
    }

    /// <summary>
    /// Saves the view, shows the station camera and sets the Station state. That state stops
    /// Update's driving work for the 6 s before CheckForLevelComplete runs.
    /// </summary>
    public void OnStationStop()
    {
        cameraOldTag = iCameraCurrentView;
        SetWarningText("Station Reached", Color.green);
        SetCameraBasedOnTag(4);
        GlobalVariables.mGameState = eGAME_STATE.Station;
        Invoke("CheckForLevelComplete", 6f);
    }

    /// <summary>
    /// Each station stop uses up one of LevelData's remaining stops. At zero the level completes.
    /// Otherwise this station's trigger and road blocker are turned off so the train can move on,
    /// the saved camera comes back and driving resumes.
    /// </summary>
    void CheckForLevelComplete()
    {
        _scrLevelData.mi_NoOfStops--;
        if (_scrLevelData.mi_NoOfStops <= 0)
        {
            SoundController.Instance.PlayLevelComplete();
            OnLevelCompleted();
        }
        else
        {
            _StationTrigger[_iStationNo].enabled = false;
            _StationRoadBlocker[_iStationNo].SetActive(false);
            _iStationNo++;
            SetCameraBasedOnTag(cameraOldTag);
            // Uses the already incremented index, so mf_TimeInSec needs an entry for every station
            // the level stops at.
            GameTimerHandler.Instance.UpdateTime(_scrLevelData.mf_TimeInSec[_iStationNo]);
            GlobalVariables.mGameState = eGAME_STATE.GamePlay;
        }
    }

    /// <summary>
    /// Rewards are calculated before the popup appears, so the results screen has totals to count
    /// toward. The next-level unlock is capped at the last level; for example finishing level 20 of
    /// 20 keeps 20.
    /// </summary>
    void OnLevelCompleted()
    {
        calculateStarsAndCoinsGained();
        GlobalVariables.iNextLevelToUnlock = GlobalVariables.iCurrentLevel + 1;
        if (GlobalVariables.iNextLevelToUnlock > GlobalVariables.iTotalLevels)
        {
            GlobalVariables.iNextLevelToUnlock = GlobalVariables.iTotalLevels;
        }
        // The saved unlock count only ever rises, so replaying an earlier level does not lower
        // progress.
        if (PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels) < GlobalVariables.iNextLevelToUnlock)
            PlayerPrefs.SetInt(GlobalVariables.sTotalUnlockedLevels, GlobalVariables.iNextLevelToUnlock);
        EnabledLevelCompletePopUp();
        // The completion ad waits gameConfigs.LcAdDelay seconds, and the rate or share check runs
        // after a fixed 3 s.
        Invoke("lcadd", gameConfigs.LcAdDelay);
        // once the result has counted up
        Invoke("CheckForRateOrSharePopUp", 3f);
    }
    void lcadd()
    {
        if (gameConfigs.mee)
        {
            gameConfigs.mee.runActions(gameConfigs.LEVELCOMPLETE_page);
        }
    }

    void showAch()
    { 
            GSConfig.CheckAchievments();
    
    }
    /// <summary>
    /// Keeps only the best star count per level, then rebuilds the overall star total by summing
    /// every level's saved best. For example bests of 3, 2 and 0 across three levels store 5.
    /// </summary>
    void calculateStarsAndCoinsGained()
    {
        string _key = GlobalVariables.sStarsGainedInEachLevel + GlobalVariables.iCurrentLevel.ToString();
        int _preStars = PlayerPrefs.GetInt(_key);
        Debug.Log("Previous stars :" + _preStars + "    current stars : " + unlockedStars);
        if (_preStars < unlockedStars)
        {
            _preStars = unlockedStars;
            PlayerPrefs.SetInt(_key, _preStars);
        }
        int _totalStars = 0;
        for (int i = 1; i <= GlobalVariables.iTotalLevels; i++)
        {
            _key = GlobalVariables.sStarsGainedInEachLevel + i.ToString();
            _totalStars += PlayerPrefs.GetInt(_key);
        }
        PlayerPrefs.SetInt(GlobalVariables.sTotalStarsGained, _totalStars);
        Debug.Log("Total Stars : " + _totalStars);

        int _totalcoinsGainedInLevel=0;
        // Coins come only from the star count reached: 1, 2 or 3 stars pick mi_CoinReward1 to 3,
        // and 0 stars pays nothing. The paid amount is added to the stored coin balance and is the
        // target for the results count-up.
        if (unlockedStars == 1)
        {
            _totalcoinsGainedInLevel = _scrLevelData.mi_CoinReward1;
        }
        else if (unlockedStars == 2)
        {
            _totalcoinsGainedInLevel = _scrLevelData.mi_CoinReward2;
        }
        else if (unlockedStars == 3)
        {
            _totalcoinsGainedInLevel = _scrLevelData.mi_CoinReward3;
        }
        coinsColledted = _totalcoinsGainedInLevel;
        int _tempCoins = PlayerPrefs.GetInt(GlobalVariables.sTotalCoinsAvaliable);
        _tempCoins += _totalcoinsGainedInLevel;
        PlayerPrefs.SetInt(GlobalVariables.sTotalCoinsAvaliable, _tempCoins);

        int _tempTotalScore = PlayerPrefs.GetInt(GlobalVariables.sTotalScoreInGame);
        _tempTotalScore += mi_XPPoint;
        PlayerPrefs.SetInt(GlobalVariables.sTotalScoreInGame, _tempTotalScore);

        AdManger_Int.myScript.LB_ScorePush(_tempTotalScore);

        // The run's XP is added to the stored lifetime score and that total is posted to the
        // leaderboard. The results labels are reset after 0.5 s.
        Invoke("SetXPandStarsCount", 0.5f);
     
    }
    /// <summary>
    /// Zeroes the displayed counters so LevelCompleteUpdate counts from 0 toward the final XP and
    /// coins. It also shows as many results stars as were unlocked.
    /// </summary>
    void SetXPandStarsCount()
    {
        rewardsToDisplay = 0;
        xpToDisplay = 0;
        _LC_XP1.GetComponent<Text>().text = string.Empty;
        _LC_XP2.GetComponent<Text>().text = string.Empty;
        _LC_XP3.GetComponent<Text>().text = string.Empty;
        _LC_XP.GetComponent<Text>().text = "0";
        _LC_Rewards.GetComponent<Text>().text = "0";

        switch (unlockedStars)
        {
            case 0:
                {
                    _LC_S1.GetComponent<Image>().enabled = false;
                    _LC_S2.GetComponent<Image>().enabled = false;
                    _LC_S3.GetComponent<Image>().enabled = false;
                    break;
                }
            case 1:
                {
                    _LC_S1.GetComponent<Image>().enabled = true;
                    _LC_S2.GetComponent<Image>().enabled = false;
                    _LC_S3.GetComponent<Image>().enabled = false;
                    break;
                }
            case 2:
                {
                    _LC_S1.GetComponent<Image>().enabled = true;
                    _LC_S2.GetComponent<Image>().enabled = true;
                    _LC_S3.GetComponent<Image>().enabled = false;
                    break;
                }
            case 3:
                {
                    _LC_S1.GetComponent<Image>().enabled = true;
                    _LC_S2.GetComponent<Image>().enabled = true;
                    _LC_S3.GetComponent<Image>().enabled = true;
                    break;
                }
        }

        // All three stars get the same spring scale-in, started 0, 0.1 and 0.2 s apart; hidden
        // stars animate too but stay invisible.
        iTween.ScaleFrom(_LC_S1, iTween.Hash("scale", new Vector3(1.5f, 1.5f, 0.5f), "time", 0.5f, "delay", .0f, "easetype", iTween.EaseType.spring));
        iTween.ScaleFrom(_LC_S2, iTween.Hash("scale", new Vector3(1.5f, 1.5f, 0.5f), "time", 0.5f, "delay", .1f, "easetype", iTween.EaseType.spring));
        iTween.ScaleFrom(_LC_S3, iTween.Hash("scale", new Vector3(1.5f, 1.5f, 0.5f), "time", 0.5f, "delay", .2f, "easetype", iTween.EaseType.spring));

    }

    int coinsColledted;
    float mf_TimerToCalculateXP = 0f;
    float mf_TimerTargetToCalculateXP = 1f;
    /// <summary>
    /// The run's XP: +5 per qualifying second, +250 per horn, -100 per missed horn or broken
    /// signal, never below 0.
    /// </summary>
    int mi_XPPoint = 0;
    [SerializeField]
    Text _XPText;
    int requiredXP1,requiredXP2,requiredXP3;
    int unlockedStars =0;
    int previousStarsCount;
    GameObject _star1, _star2, _star3;

    /// <summary>
    /// Static copy of the run's XP for other scripts; it stops following mi_XPPoint once three
    /// stars are reached.
    /// </summary>
    public static int GAinedXp;

    [SerializeField]
    ButtonAnims _LevelComplete;
    [SerializeField]
    ButtonAnims _LevelFailed;
    [SerializeField]
    Transform _GamePlayUI;
    [SerializeField]
    ButtonAnims _Pause;
    [SerializeField]
    ButtonAnims _ExitPopUp;
    [SerializeField]
    ButtonAnims _RatePopUp;
    [SerializeField]
    ButtonAnims _SharePopUp;

    GameObject _LC_S1, _LC_S2, _LC_S3;
    GameObject _LC_Rewards, _LC_XP;
    GameObject _LC_XP1, _LC_XP2, _LC_XP3;
    GameObject _LC_LevelNo, _LF_LevelNo, _LF_Title;
    [SerializeField]
    Sprite[] _LFTexture;
    public Text LevelFailText;

    [HideInInspector]
    public bool mb_isCrashed;
    [HideInInspector]
    public bool mb_isGoodsFall;

    GameObject _PauseLevelNo;

    /// <summary>
    /// True while the exit popup is open over live driving; it turns Exit into a level failure and
    /// picks the Try Again fail text.
    /// </summary>
    public static bool InPlayArea;

    /// <summary>
    /// The state to return to after a deferred pause or ad, and the screen an exit popup came from.
    /// </summary>
    eGAME_STATE _ExitState = eGAME_STATE.Pause;

    /// <summary>
    /// Awards 5 XP per second of legal driving, meaning above 10 and no faster than the limit. The
    /// timer resets only when XP is awarded, so after a stretch of speeding the first legal frame
    /// pays at once. For example 60 s of legal driving earns about 300 XP.
    /// </summary>
    void OnUpdatedXPValues()
    {
        mf_TimerToCalculateXP += Time.deltaTime;
        if (mf_TimerToCalculateXP >= mf_TimerTargetToCalculateXP)
        {

            if (TrainMovementScript.Instance.m_iSpeedLimiterValue >= TrainMovementScript.Instance.m_fTrainSpeed && TrainMovementScript.Instance.m_fTrainSpeed > 10)
            {
                mf_TimerToCalculateXP = 0;
                mi_XPPoint += 5;
                calculateStarsCountInUpdate();
            }
        }
    }

    void calculateStarsCountInUpdate()
    {
        _XPText.text = string.Empty + mi_XPPoint;
        // Thresholds are checked from the highest down. For example with 500, 1000 and 1500
        // required, 1020 XP gives 2 stars and a penalty down to 980 drops it to 1. Once 3 stars
        // are reached this block stops running, so penalties can no longer remove them.
        if (previousStarsCount < 3)
        {
            if (mi_XPPoint >= requiredXP3)
            {
                previousStarsCount = 3;
            }
            else if (mi_XPPoint >= requiredXP2)
            {
                previousStarsCount = 2;
            }
            else if (mi_XPPoint >= requiredXP1)
            {
                previousStarsCount = 1;
            }
            else
            {
                previousStarsCount = 0;
            }
            if (previousStarsCount != unlockedStars)
            {
                unlockedStars = previousStarsCount;
                Debug.Log("Enable Stars");
                if (unlockedStars == 1)
                {
                    _star1.GetComponent<Image>().enabled = true;
                    _star2.GetComponent<Image>().enabled = false;
                    _star3.GetComponent<Image>().enabled = false;
                }
                else if (unlockedStars == 2)
                {
                    _star1.GetComponent<Image>().enabled = true;
                    _star2.GetComponent<Image>().enabled = true;
                    _star3.GetComponent<Image>().enabled = false;
                }
                else if (unlockedStars == 3)
                {
                    _star1.GetComponent<Image>().enabled = true;
                    _star2.GetComponent<Image>().enabled = true;
                    _star3.GetComponent<Image>().enabled = true;
                }
                else
                {
                    _star1.GetComponent<Image>().enabled = false;
                    _star2.GetComponent<Image>().enabled = false;
                    _star3.GetComponent<Image>().enabled = false;
                }
            }
            GAinedXp = mi_XPPoint;
        } 
    }

    /// <summary>
    /// Setting LevelComplete here is what starts the per-frame count-up in Update.
    /// </summary>
    void EnabledLevelCompletePopUp()
    {
        SetVisibleLayer(_LevelComplete.transform);
        SetInviisbleLayer(_GamePlayUI);
        GlobalVariables.mGameState = eGAME_STATE.LevelComplete;
        _LevelComplete.CallAllAnims();
    }

    /// <summary>
    /// The state check drops a delayed call if the state changed during the 0.5 s wait. The fail
    /// reason is picked in order: crash, then falling goods, then quitting from the exit popup,
    /// then time running out.
    /// </summary>
    void EnableLevelFailedPopUp()
    {
        if (GlobalVariables.mGameState != eGAME_STATE.LevelFailed)
        {
            return;
        }
        if (mb_isCrashed)
        {
            LevelEnabler.mee.LevelFailText.text = "Crashed!";
        }
        else if (mb_isGoodsFall)
        {
            LevelEnabler.mee.LevelFailText.text = "Goods Wrecked";
        }
        else if (InPlayArea)
        {
            LevelEnabler.mee.LevelFailText.text = "Try Again !";
        }
        else
        {

            LevelEnabler.mee.LevelFailText.text = "Time Out!";
        }
        // Cleared so later popups are not treated as opened during driving.
        InPlayArea = false;

        SetVisibleLayer(_LevelFailed.transform);
        SetInviisbleLayer(_GamePlayUI);
        GlobalVariables.mGameState = eGAME_STATE.LevelFailed;
        _ExitState = eGAME_STATE.LevelFailed;
        _LevelFailed.CallAllAnims();
        showAch();
        Invoke("ShowAdsOnLevelFailed", gameConfigs.LfAdDelay);
    }

    /// <summary>
    /// The Station state stops driving at once; SetDelayOnPause then freezes time and switches to
    /// Pause through Invoke instead of a direct call.
    /// </summary>
    void EnablePausePopUp()
    {
        Debug.Log(transform.name + " : " + transform.parent);

        _Pause.CallAllAnims();
        SetVisibleLayer(_Pause.transform);
        SetInviisbleLayer(_GamePlayUI);
        GlobalVariables.mGameState = eGAME_STATE.Station;
        _ExitState = eGAME_STATE.Pause;
        Invoke("SetDelayOnPause", 0f);
    }

    /// <summary>
    /// Shared by pause and trigger instructions: it stops time and applies whichever state
    /// _ExitState holds, Pause or Instruction.
    /// </summary>
    void SetDelayOnPause()
    {
       Time.timeScale = 0f;


        GlobalVariables.mGameState = _ExitState;
        Debug.Log("i'm Getting Here ");
    }

    /// <summary>
    /// Time must be restored here because SetDelayOnPause set timeScale to 0.
    /// </summary>
    public void ClosePausePopUp()
    {

        GlobalVariables.mGameState = eGAME_STATE.GamePlay;
        Time.timeScale = 1f;
        SetVisibleLayer(_GamePlayUI);
        SetInviisbleLayer(_Pause.transform);
        _Pause.ReverseAll();
    }
    /// <summary>
    /// GlobalVariables fields are static, so the level increment done after the load call carries
    /// into the next scene; after the last level it wraps to 1.
    /// </summary>
    public void OnNextLevelClick()
    {
        GlobalVariables.sSceneToBeLoaded = "TrainSelection";
        Application.LoadLevel("LoadingScene");
        GlobalVariables.iCurrentLevel = GlobalVariables.iCurrentLevel + 1;
        if (GlobalVariables.iCurrentLevel > GlobalVariables.iTotalLevels)
        {
            GlobalVariables.iCurrentLevel = 1;
        }
    }

    /// <summary>
    /// Time is reset because retry can be pressed from the frozen pause popup, and a zero timeScale
    /// would carry into the reloaded scene.
    /// </summary>
    public void OnRetryClick()
    {

        Time.timeScale = 1;
        Debug.Log(" current level " + GlobalVariables.iCurrentLevel);
        GlobalVariables.sSceneToBeLoaded = LevelSelectionHandler.PlayingTheme;
        Application.LoadLevel("LoadingScene");
    }

    public void OnHomeClick()
    {
        Time.timeScale = 1;
        GlobalVariables.sSceneToBeLoaded = "MenuScene";
        Application.LoadLevel("LoadingScene");
    }

    public void OnPauseClick()
    {
        EnablePausePopUp();
    }

    /// <summary>
    /// The rate popup appears on the config's rate levels; else the share popup, only on the seven
    /// configured share levels.
    /// </summary>
    void CheckForRateOrSharePopUp()
    {
        showAch();
        int _tempLevelCount = GlobalVariables.iCurrentLevel;
        print("CurrentLEvel  " + _tempLevelCount);
        if (GameConfigs2015.RateLevels_ex.Contains(_tempLevelCount))
        {
            OnShowRatePopUp();
            return;
        }
        if (_tempLevelCount == GlobalVariables.iShareLevel1 || _tempLevelCount == GlobalVariables.iShareLevel2 || _tempLevelCount == GlobalVariables.iShareLevel3 || _tempLevelCount == GlobalVariables.iShareLevel4 || _tempLevelCount == GlobalVariables.iShareLevel5 || _tempLevelCount == GlobalVariables.iShareLevel6 || _tempLevelCount == GlobalVariables.iShareLevel7)
        {
            OnSharePopUp();
        }
    }

    /// <summary>
    /// Replaces the text only when a child named Ratetext exists, then swaps the results canvas for
    /// the rate popup.
    /// </summary>
    public void OnShowRatePopUp()
    {
        Debug.Log("rate avuthundhi ");
        if(_RatePopUp.transform.FindChild("Ratetext"))
        {
            _RatePopUp.transform.FindChild("Ratetext").GetComponent<Text>().text = gameConfigs.mee.rateText;
        }
        SetVisibleLayer(_RatePopUp.transform);
        SetInviisbleLayer(_LevelComplete.transform);
        _RatePopUp.CallAllAnims();
        GlobalVariables.mGameState = eGAME_STATE.Rate;
    }

    /// <summary>
    /// Stores that the player chose to rate, opens the store page and then leaves through
    /// CloseRatePopUp.
    /// </summary>
    public void OnRateClick()
    {
        PlayerPrefs.SetInt(GlobalVariables._sRatingString, 1);
        Application.OpenURL("market://details?id=com.samplestudio.traintransportsimulator");         
        CloseRatePopUp();

    }

    /// <summary>
    /// Stores that rating was declined before leaving.
    /// </summary>
    public void OnCancelRateClick()
    {
        PlayerPrefs.SetInt(GlobalVariables._sRatingCancel, 1);
        CloseRatePopUp();
    }

    public void OnLaterClick()
    {
        CloseRatePopUp();
    }

    /// <summary>
    /// Every way out of the rate popup loads train selection through LoadingScene instead of going
    /// back to the results screen.
    /// </summary>
    public void CloseRatePopUp()
    {
        Debug.Log(transform.parent + " : " + _LevelComplete.transform.parent);
        _RatePopUp.ReverseAll();
        GlobalVariables.mGameState = eGAME_STATE.LevelComplete;
        GlobalVariables.sSceneToBeLoaded = "TrainSelection";
        Application.LoadLevel("LoadingScene");
    }

    /// <summary>
    /// Remembers which screen opened the popup so PlayOn can restore it. Only an opening from
    /// gameplay sets InPlayArea and schedules the 0.5 s freeze.
    /// </summary>
    public void OnShowExitPopUp(eGAME_STATE _state)
    {
        _ExitState = _state;
        SetVisibleLayer(_ExitPopUp.transform);
        InPlayArea = false;
        if (_ExitState == eGAME_STATE.LevelComplete)
        {
            SetInviisbleLayer(_LevelComplete.transform);
        }
        else if (_ExitState == eGAME_STATE.LevelFailed)
        {
            SetInviisbleLayer(_LevelFailed.transform);
        }
        else if (_ExitState == eGAME_STATE.GamePlay)
        {
            InPlayArea = true;
            Invoke("makedelaypause", 0.5f);
        }
        _ExitPopUp.CallAllAnims();
        Debug.Log("Exit pop up --- ");
        GlobalVariables.mGameState = eGAME_STATE.ExitPopUp;
    }

    void makedelaypause()
    {
        Time.timeScale = 0f;
    }
    /// <summary>
    /// Undoes the exit popup opened during driving and restores time that makedelaypause may have
    /// stopped.
    /// </summary>
    public void CloseExit()
    {
        SetInviisbleLayer(_ExitPopUp.transform);
        _ExitPopUp.ReverseAll();
        InPlayArea = false;
        Time.timeScale = 1f;
        GlobalVariables.mGameState = eGAME_STATE.GamePlay;
    }
    /// <summary>
    /// Hands the quit to OnLevelFailed with the state already set to LevelFailed, which that method
    /// needs. mb_isCrashed is cleared so the fail text is not Crashed!.
    /// </summary>
    public void ShowFailRef()
    {
        Time.timeScale = 1f;
        SetInviisbleLayer(_ExitPopUp.transform);
        _ExitPopUp.ReverseAll();
        GlobalVariables.mGameState = eGAME_STATE.LevelFailed;
        mb_isCrashed = false;
        OnLevelFailed();
    }
    public void OnExitClick()
    {
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Exit);
    }

    /// <summary>
    /// Only the results and fail screens reach this path, because an opening from driving goes
    /// through CloseExit; the matching canvas and state are restored.
    /// </summary>
    public void OnPlayOnClick()
    {
        SetInviisbleLayer(_ExitPopUp.transform);
        _ExitPopUp.ReverseAll();
        if (_ExitState == eGAME_STATE.LevelComplete)
        {
            SetVisibleLayer(_LevelComplete.transform);
            GlobalVariables.mGameState = eGAME_STATE.LevelComplete;
        }
        else if (_ExitState == eGAME_STATE.LevelFailed)
        {
            SetVisibleLayer(_LevelFailed.transform);
            GlobalVariables.mGameState = eGAME_STATE.LevelFailed;
        }
    }
    #region Sharing For Screenshot
    /// <summary>
    /// The share popup replaces the results canvas; both its buttons and back lead to
    /// OnShareCancelClick, which brings the results screen back.
    /// </summary>
    void OnSharePopUp()
    {
        SetVisibleLayer(_SharePopUp.transform);
        SetInviisbleLayer(_LevelComplete.transform);
        _SharePopUp.CallAllAnims();
        GlobalVariables.mGameState = eGAME_STATE.Share;
    }

    /// <summary>
    /// Sends the share request and closes the popup straight away.
    /// </summary>
    public void OnShareButtonInPopUpClick()
    {
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShareIt);
        OnShareCancelClick();
    }

    public void OnShareCancelClick()
    {
        SetVisibleLayer(_LevelComplete.transform);
        SetInviisbleLayer(_SharePopUp.transform);
        _SharePopUp.ReverseAll();
        GlobalVariables.mGameState = eGAME_STATE.LevelComplete;
    }

    #endregion
    void ShowAdsOnLevelComplete()
    {
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowFullScreenAds, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.LevelComplete);
    }

    /// <summary>
    /// After the ad request, the state returns to _ExitState, which EnableLevelFailedPopUp set to
    /// LevelFailed.
    /// </summary>
    void ShowAdsOnLevelFailed()
    {
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowFullScreenAds, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.LevelFailed);
        GlobalVariables.mGameState = _ExitState;
    }

    void ShowAdsOnGameStart()
    {
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowFullScreenAds, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.GamePlay);
    }

    /// <summary>
    /// Both helpers need a Canvas on the given object and only toggle its rendering, so hidden
    /// popups keep their objects and scripts active.
    /// </summary>
    void SetVisibleLayer(Transform _ObjToChangeLayer)
    {       
        _ObjToChangeLayer.gameObject.GetComponent<Canvas>().enabled = true;
    }

    void SetInviisbleLayer(Transform _ObjToChangeLayer)
    {
        _ObjToChangeLayer.gameObject.GetComponent<Canvas>().enabled = false;
    }

    #region InstructionStates
    /// <summary>
    /// Mirrors whether an instruction is showing (set in ChangeInstructionState); gameplay buttons
    /// and the accelerator read it to block actions during tutorials.
    /// </summary>
    [HideInInspector]
    public bool IsInstructionAvlaiable = false;

    [HideInInspector]
    public bool IsCraneInstructionsAvailable = false;

    /// <summary>
    /// Only works during InitialDelay: level 1 starts the crane tutorial, and other levels skip it.
    /// </summary>
    public void StartCraneGameplay()
    {
        if (GlobalVariables.mGameState == eGAME_STATE.InitialDelay)
        {
            if (GlobalVariables.iCurrentLevel == 1)
            {
                ChangeInstructionState(e_INSTRUCTION_STATE.ForwardAndBackword);
                IsCraneInstructionsAvailable = true;
            }
            else
            {
                ChangeInstructionState(e_INSTRUCTION_STATE.NoInstruction);
                IsCraneInstructionsAvailable = false;
            }
        }
    }

    /// <summary>
    /// Enters GamePlay; level 1 starts the driving tutorial at the camera-button step and other
    /// levels play with no instructions.
    /// </summary>
    public void StartGamePlayAfterInitialCameraPos()
    {
        GlobalVariables.mGameState = eGAME_STATE.GamePlay;

        if (GlobalVariables.iCurrentLevel == 1)
        {
            ChangeInstructionState(e_INSTRUCTION_STATE.CameraButton);
            IsInstructionAvlaiable = true;
        }
        else
        {
            ChangeInstructionState(e_INSTRUCTION_STATE.NoInstruction);
            IsInstructionAvlaiable = false;
        }
    }

    /// <summary>
    /// The global state is written before InstructionHandler is told, so the handler reads the new
    /// step. Any state other than NoInstruction counts as an active instruction.
    /// </summary>
    public void ChangeInstructionState(e_INSTRUCTION_STATE mState)
    {
        Debug.Log("--- > " + mState);
        GlobalVariables.mInsState = mState;
        if (InstructionHandler.Instance)
        {
            InstructionHandler.Instance.ChangeInstructionState();
        }
        if (mState == e_INSTRUCTION_STATE.NoInstruction)
        {
            IsInstructionAvlaiable = false;
        }
        else
        {
            IsInstructionAvlaiable = true;
        }
    }

    /// <summary>
    /// Left and right triggers share the ChangeDirection screen, with the side kept in
    /// mInsSubState. Time freezes 0.2 s later in the Instruction state, until InsOkButton or Halt
    /// resumes it.
    /// </summary>
    public void SetInstructionVisibleOnTrigger(e_INSTRUCTION_STATE _insState)
    {
        if (_insState == e_INSTRUCTION_STATE.ChangeDirection_Left || _insState == e_INSTRUCTION_STATE.ChangeDirection_Right)
        {
            GlobalVariables.mInsSubState = _insState;
            _insState = e_INSTRUCTION_STATE.ChangeDirection;
        }
        _ExitState = eGAME_STATE.Instruction;
        ChangeInstructionState(_insState);
        Invoke("SetDelayOnPause", 0.2f);
    }

    /// <summary>
    /// Time is restored only when the tutorial ends; moving to another step leaves timeScale as it
    /// is.
    /// </summary>
    void OnInstructionOkButtonClick(e_INSTRUCTION_STATE mNextState)
    {
        if (mNextState == e_INSTRUCTION_STATE.NoInstruction)
        {
            Time.timeScale = 1;
        }
        GlobalVariables.mInsState = mNextState;
        ChangeInstructionState(mNextState);
    }
    #endregion

    #region StationStopAnimation

    [SerializeField]
    StationCharacters[] _StationCharacters;

    /// <summary>
    /// Walks every character on the stopping side to its nearest train door over 6 s. It returns
    /// early when there is no character data, no entry for the current station or no door points.
    /// </summary>
    void OnStationReacheStartAniamtion()
    {
        if (_StationCharacters == null || _StationCharacters.Length == 0 || _iStationNo >= _StationCharacters.Length)
        {
            return;
        }
        GameObject[] _TempForDoorPoints=null;
        GameObject[] _CharacterArray = null;

        if (mb_IsStationLeftSide)
        {
            _CharacterArray = _StationCharacters[_iStationNo]._characterInStationLeftSide;
            _TempForDoorPoints = TrainMovementScript.Instance._LeftSideDoorPoints;
        }
        else
        {
            _TempForDoorPoints = TrainMovementScript.Instance._RightSideDoorPoints;
            _CharacterArray = _StationCharacters[_iStationNo]._characterInStationRightSide;
        }

        if (_TempForDoorPoints == null || _TempForDoorPoints.Length == 0 || _StationCharacters.Length == 0)
        {
            return;
        }

        float _fDis = 0f;
        float _fDistance = 0f;
        GameObject _nearestDoorPointToMove = null;

        for (int i = 0; i < _CharacterArray.Length; i++)
        {
            GameObject _Personinstance = _CharacterArray[i];
            // The search starts at 1000, so a door 1000 units or more away is never chosen and
            // that character stays where it is.
            _fDistance = 1000f;
            _nearestDoorPointToMove = null;

            for (int k = 0; k < _TempForDoorPoints.Length; k++)
            {
                GameObject _point = _TempForDoorPoints[k];
                _fDis = Vector3.Distance(_Personinstance.transform.position, _point.transform.position);
                if (_fDis < _fDistance)
                {
                    _fDistance = _fDis;
                    _nearestDoorPointToMove = _point;
                }
            }
            if (_nearestDoorPointToMove)
            {
                CharacterAnimSelector _s_CharacterSelector = _Personinstance.GetComponent<CharacterAnimSelector>();
                _s_CharacterSelector.SetAllStateFalse();
                _s_CharacterSelector.walk = true;
                _s_CharacterSelector.NormalWalk = true;
                _s_CharacterSelector._changeState = true;
                iTween.MoveTo(_Personinstance, iTween.Hash("position", _nearestDoorPointToMove.transform.position,
                                                            "time", 6f,
                                                          "delay", .1f,
                                                           "easetype", iTween.EaseType.linear,
                   "orienttopath", true
               )); 
            }
            
        }
      
    }

    /// <summary>
    /// Hides every character on the current station's chosen side by deactivating it.
    /// </summary>
    void DeleteCharactersAfterDelay()
    {
        if (_StationCharacters != null && _StationCharacters.Length > 0)
        {
            int _Temp = _iStationNo - 1;
            if (_Temp < 0)
            {
                _Temp = 0;
            }
            GameObject[] _tempArray = null;
            if (mb_IsStationLeftSide)
            {
                _tempArray = _StationCharacters[_iStationNo]._characterInStationLeftSide;
            }
            else
            {
                _tempArray = _StationCharacters[_iStationNo]._characterInStationRightSide;
            }
            for (int i = 0; i < _tempArray.Length; i++)
            {
                _tempArray[i].SetActive(false);
            }
        }
    }
    #endregion

}
