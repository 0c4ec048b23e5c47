/*
 * Holds game-wide settings as static fields: leaderboard and achievement identifiers, a sign-in
 * flag, achievement threshold tables and a per-object collection count array that persists between
 * sessions. On Start the collection array is loaded from PlayerPrefsX, or seeded there on first
 * run. CheckAchievments can be called statically on mobile builds to unlock achievements from the
 * saved level and star totals.
 */
using UnityEngine;
using UnityEngine.UI;

public class GSConfig : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    static GSConfig obj;
 
    public static string LeaderBoardID = "YOUR_LEADERBOARD_ID";
    public static string ACH_1 = "YOUR_ACHIEVEMENT_ID_1";
    public static string ACH_2 = "YOUR_ACHIEVEMENT_ID_2";
    public static string ACH_3 = "YOUR_ACHIEVEMENT_ID_3";
    public static string ACH_4 = "YOUR_ACHIEVEMENT_ID_4";
    public static string ACH_5 = "YOUR_ACHIEVEMENT_ID_5";
    public static string ACH_6 = "YOUR_ACHIEVEMENT_ID_6";
    public static string ACH_7 = "YOUR_ACHIEVEMENT_ID_7";
    public static string ACH_8 = "YOUR_ACHIEVEMENT_ID_8";
    public static string ACH_9 = "YOUR_ACHIEVEMENT_ID_9";
    public static string ACH_10 = "YOUR_ACHIEVEMENT_ID_10";
    public static string ACH_11 = "YOUR_ACHIEVEMENT_ID_11";
    public static string ACH_12 = "YOUR_ACHIEVEMENT_ID_12";
    public static string ACH_13 = "YOUR_ACHIEVEMENT_ID_13";
    public static string ACH_14 = "YOUR_ACHIEVEMENT_ID_14";
    public static string ACH_15 = "YOUR_ACHIEVEMENT_ID_15";

    public static string[] Ach_all = new string[] { };

    public static   bool isSignG = false;

    /// <summary>
    /// Starts as 18 zeros, but Start replaces it with the saved array, whose length need not be 18.
    /// </summary>
    public static int[] objCollectList = new int[18];
    public static int[] UnlockAchievementLevel = new int[] { 5, 10, 20, 40, 50, 75, 90, 101, 125, 150 };
    public static int[] UnlockAchievementPowerups = new int[] { 50, 75, 50, 5, 75 };
    public static int[] UnlockAchievementUseBoosters = new int[] { 1, 3, 4, 1, 4 };
    

    // Use this for initialization
    void Awake()
    {
        obj = this;
    }
    void Start()
    {


        Debug.Log("------- GSCOnfig start::" + objCollectList.Length);
        print("------- GSCOnfig start 11::" + objCollectList.Length);

        // A missing or empty save reads as length 0, so the zero-filled default is written out and
        // the next run takes the load branch.
        if (PlayerPrefsX.GetIntArray("objCollectedCount").Length > 0)
        {
            Debug.Log("--GSConfig already have data");
            objCollectList = PlayerPrefsX.GetIntArray("objCollectedCount");
        }
        else
        {
            Debug.Log("--GSConfig don't have data");
            PlayerPrefsX.SetIntArray("objCollectedCount", objCollectList);
        }
        print("------- GSCOnfig start 22::" + objCollectList.Length);
    }

    // Update is called once per frame
    void Update()
    {
       


    }
    void OnDisable()
    {
      

    }

    /// <summary>
    /// Records the result of a sign-in attempt in the shared static flag; the string parameter is
    /// not read.
    /// </summary>
    void authenticationSucceededEvent(string param)
    {
        isSignG = true;

    }
    void HandleAuthenticationFailedEvent(string param)
    {
        Debug.Log("Sign in failed GPG");
        isSignG = false;
    }
    /// <summary>
    /// Each call re-reads PlayerPrefs and unlocks every achievement whose threshold is met,
    /// including ones unlocked before. PlayerPrefs.GetInt returns 0 for a missing key, so nothing
    /// unlocks without saved progress. For example, 9 unlocked levels passes the thresholds 2, 4, 6
    /// and 8, unlocking ACH_1 to ACH_4.
    /// </summary>
    public static void CheckAchievments()
    {
        if (gameConfigs.ForMobile)
        {
            // Unlocked-level thresholds rise in steps of 2, from 2 for ACH_1 to 14 for ACH_7.
            if (PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels) >= 2)
            {
                Prime31.PlayGameServices.unlockAchievement(ACH_1, true);
            }
            if (PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels) >= 4)
            {
                Prime31.PlayGameServices.unlockAchievement(ACH_2, true);
            }
            if (PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels) >= 6)
            {
                Prime31.PlayGameServices.unlockAchievement(ACH_3, true);
            }
            if (PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels) >= 8)
            {
                Prime31.PlayGameServices.unlockAchievement(ACH_4, true);
            }
            if (PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels) >= 10)
            {
                Prime31.PlayGameServices.unlockAchievement(ACH_5, true);
            }
            if (PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels) >= 12)
            {
                Prime31.PlayGameServices.unlockAchievement(ACH_6, true);
            }
            if (PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels) >= 14)
            {
                Prime31.PlayGameServices.unlockAchievement(ACH_7, true);
            }
            // ACH_8 to ACH_10 use the star total instead, at 16, 18 and 20 stars.
            if (PlayerPrefs.GetInt(GlobalVariables.sTotalStarsGained) >= 16)
            {
                Prime31.PlayGameServices.unlockAchievement(ACH_8, true);
            }
            if (PlayerPrefs.GetInt(GlobalVariables.sTotalStarsGained) >= 18)
            {
                Prime31.PlayGameServices.unlockAchievement(ACH_9, true);
            }
            if (PlayerPrefs.GetInt(GlobalVariables.sTotalStarsGained) >= 20)
            {
                Prime31.PlayGameServices.unlockAchievement(ACH_10, true);
            }
        }
    }
    public static void checkResqueAndBlockersAchievements()
    {
    }

  
}
