using UnityEngine;

/// <summary>
/// Unlocks the achievements the game checks by tag (GSConfig ids), kept across scenes.
/// </summary>
public class AchievementsHandler : MonoBehaviour
{
	public static AchievementsHandler Instance;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void CheckForAchievements(eACHIEVEMENTSTAG _tag)
	{
		if (_tag == eACHIEVEMENTSTAG.Unlock_AllTrains && PlayerPrefs.GetInt(GlobalVariables.sTotalTrainsUnlocked) >= GlobalVariables.iTotalTrainsAvalaiable)
			Prime31.PlayGameServices.unlockAchievement(GSConfig.ACH_11, true);
	}
}
