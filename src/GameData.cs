/*
 * Declares six shared enums: menu-button actions, game and menu states, the current scene, a
 * two-value camera mode and a turn direction. Each one starts at 0 and counts up by one, so
 * eGAME_STATE.None comes last, at 11.
 */
using UnityEngine;
using MiniJSON;
using Parse;

public enum eBUTTON_CALL_STATE
{
        None = 0,
        SignIn,
        SignOut,
        RemoveAds,
        UnlockAllLevelsAndVehicles,
        UnlockAllLevels,
        UnlockAllVehicles,
        MoreGames,
        ShareIt,
        ShowLeaderboard,
        ShowAchievement,
        SubmitScore,
        SubmitAchievement,
        Rateit,
        ShowFullScreenAds,
        ShowPopUpAds,
        Exit,
        MiniPack,
        BoosterPack,
        SuperPack,
        ProPack,
        UltraPack,
        MegaPack,
        PromoCode
};

public enum eGAME_STATE 
{
    /// <summary>
    /// InitialDelay, not None, is 0, so it is the default value of an unassigned eGAME_STATE field.
    /// </summary>
    InitialDelay = 0,
    GamePlay,
    LevelComplete,
    LevelFailed,
    Pause,
    Station,
    Crash,
    Instruction,
    ExitPopUp,
    Share,
    Rate,
    None
};

public enum eCURRENT_SCENE
{
    Menu = 0,
    TrainSelection,
    LevelSelection,
    GamePlay
};

public enum eMENU_STATE
{
    Menu = 0,
    Settings,
    Store,
    Shop,
    TrainSelection,
    LevelSelection,
    InititalAniamtion,
    ExitPopUp,
    Share,
    Rate,
    UnlockLevelsPopUp,
    UnlockTrainsPopUp,
    Sharepop
};

 public enum eCAMERA_MODE
    {
        FreeHand = 0,
        Static
    };

public enum eDIRECTION_TO_CHANGE
{
    None = 0,
    Left,
    Right
};
