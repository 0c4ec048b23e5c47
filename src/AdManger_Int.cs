using UnityEngine;

/// <summary>
/// Marks ads removed when that purchase succeeds and sends the total score to the leaderboard.
/// </summary>
public class AdManger_Int : MonoBehaviour
{
	public static AdManger_Int myScript;

	void Awake()
	{
		myScript = this;
		DontDestroyOnLoad(gameObject);
	}

	public void InApp1_Succes()
	{
		PlayerPrefs.SetString(gameConfigs.NoAdsDone, "Success");
	}

	public void LB_ScorePush(int _score)
	{
		Prime31.PlayGameServices.submitScore(GSConfig.LeaderBoardID, _score);
	}
}
