/// <summary>
/// Plain enums naming gameplay states: triggers, camera modes, instruction steps, popups, the
/// train-selection page and signals. Each member takes its implicit value counting from zero in
/// declared order, so reordering members changes their numeric values.
/// </summary>
public enum eTRIGGER_STATE
{
    None,
    SpeedLimiter,
    Horn,
    HornGateClose,
    DirectionChangeEnable,
    StationStop,
    DirectionChangeDisable,
    AITrainStart,
    AICarStart,
    TrainSignalAlert,
    TrainSignalAlertExit,
    LeftTrainStationTrigger,
    RightTrainStationTrigger,
    StaticCameraEntry,
    StaticCameraExit,
}
public enum e_CAMERA_MODE
{
    InitialView,
    FreeHandView,
    DriverView,
    TrainFrontView,
    StationView,
    CrashView,
    GoodsFallDownView,
    LevelCompleteView,
    BridgeView_1,
    TrainFullView,
    FrontView,
    BridgeView_2,
}
public enum e_INSTRUCTION_STATE
{
    NoInstruction,
    Accelration,
    Break ,
    CameraButton ,
    CameraFreeHandMode ,
    CameraDriverMode ,
    CameraSlider ,
    Horn,
    ChangeDirection_Left,
    ChangeDirection_Right,
    Speed,
    XpPoints,
    TimeForLevels,
    SpeedLimit,
    ChangeDirection,
    Signals,
    ForwardAndBackword,
    LeftAndRight,
    Lift,
    Drop,
    Reset,
}
/// <summary>
/// NoTrigger is declared last (value 8), so a default value of this type is SpeedTrigger.
/// </summary>
public enum e_INSTRUCTION_TRIGGER
{
    SpeedTrigger,
    ChangeDirectionLeft_Trigger,
    ChangeDirectionRight_Trigger,
    HornTrigger,
    StationStopTrigger,
    AITrainSignalTrigger,
    LiftTrigger,
    DropTrigger,
    NoTrigger
}
/// <summary>
/// None is declared last and equals 6, so an unassigned value of this type defaults to Levels, not
/// None.
/// </summary>
public enum e_POPUP_STATE
{
    Levels ,
    LevelDetails ,
    UnlockUsingStarsPopUp ,
    UnlockAllLevelsPopUp ,
    Shop ,
    ratepop ,
    None ,
}
public enum e_TRAINSELECTIONPAGE_sSTATE
{
    Animating,
    ButtonEnabled
}
/// <summary>
/// Red is 0, so a default signal reads as Red.
/// </summary>
public enum e_TRAIN_SIGNAL
{
    Red,
    Green,
    Yellow,
}
