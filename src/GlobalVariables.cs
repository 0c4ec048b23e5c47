/*
 * Holds the constants and static state that every scene reads: PlayerPrefs keys, level and train
 * counts, train costs, coin pack sizes and share levels. It also holds the current level, train,
 * scene to load, and the game, menu, camera and instruction states. The static fields last only
 * while the app runs, so anything that must outlast it is stored in PlayerPrefs under these keys.
 */
using UnityEngine;

/// <summary>
/// The game's state and its PlayerPrefs keys, shared by every scene.
/// </summary>
public static class GlobalVariables
{
	// PlayerPrefs keys
	public const string sTotalUnlockedLevels = "TotalLevelsToUnlock";
	/// <summary>
	/// Changing any key string here makes the values already stored under the old string read as
	/// unset.
	/// </summary>
	public const string sTotalCoinsAvaliable = "GAMEKEY4COINS";
	public const string sTotalTrainsUnlocked = "TotalTrainsUnlocked";
	public const string sTrainsUnlockedString = "TrainsUnlocked";
	public const string sTotalStarsGained = "TotalStarsGained";
	public const string sStarsGainedInEachLevel = "StarsGainedInLevel";
	public const string sTotalScoreInGame = "TotalScoreInGame";
	// 1 = sound off (the second sprite); unset or 0 = on
	public const string sSoundsString = "SoundsOff";
	public const string popupRaised = "PopupRaised";
	public const string _sRatingString = "Rated";
	public const string _sRatingCancel = "RateCancelled";

	/// <summary>
	/// Both counts are compared with the stored totals to hide the shop's unlock buttons, and the
	/// train count also sizes BuildDriving's train array.
	/// </summary>
	public const int iTotalLevels = 15;
	public const int iTotalTrainsAvalaiable = 10;

	public const int iTrain1Cost = 0;
	public const int iTrain2Cost = 5000;
	public const int iTrain3Cost = 10000;
	public const int iTrain4Cost = 15000;
	public const int iTrain5Cost = 20000;
	public const int iTrain6Cost = 30000;
	public const int iTrain7Cost = 45000;
	public const int iTrain8Cost = 60000;
	public const int iTrain9Cost = 100000;
	public const int iTrain10Cost = 150000;

	// coin packs, as InAppPurchaseManager adds them (it sells five)
	public const int iCoinsForMiniPack = 1000;
	public const int iCoinsForBoosterPack = 5000;
	public const int iCoinsForSuperPack = 10000;
	public const int iCoinsForProPack = 20000;
	public const int iCoinsForMegaPack = 50000;
	public const int iCoinsForUltraPack = 0;

	// levels whose completion offers the share pop-up
	public const int iShareLevel1 = 2;
	public const int iShareLevel2 = 4;
	public const int iShareLevel3 = 6;
	public const int iShareLevel4 = 8;
	public const int iShareLevel5 = 10;
	public const int iShareLevel6 = 12;
	public const int iShareLevel7 = 14;

	public static int iNextLevelToUnlock = 1;
	public static int iCurrentLevel;
	public static int i_CurrentTrainSelected;
	/// <summary>
	/// Set before LoadingScene is loaded, for example to "TrainSelection" or "Game_Level3".
	/// </summary>
	public static string sSceneToBeLoaded = string.Empty;

	/// <summary>
	/// In GamePlay the timer counts down and station stops count, and a time-out or a crash sets
	/// LevelFailed.
	/// </summary>
	public static eGAME_STATE mGameState;
	public static eMENU_STATE mMenuState;
	public static eCURRENT_SCENE mCurrentScene;
	public static e_CAMERA_MODE mCameraMode;
	public static e_INSTRUCTION_STATE mInsState;
	public static e_INSTRUCTION_STATE mInsSubState;
}
