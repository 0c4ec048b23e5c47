using UnityEngine;
using Prime31;

/// <summary>
/// Play Games sign-in, leaderboard and achievements, kept across scenes. Signed out, showing one
/// signs in first and shows it when the sign-in succeeds.
/// </summary>
public class AdsManager : MonoBehaviour
{
	public static AdsManager mee;

	void Awake()
	{
		mee = this;
		DontDestroyOnLoad(gameObject);
		GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
	}

	public void Authenticate()
	{
		PlayGameServices.authenticate();
	}

	public void ShowLeaderBoard()
	{
		if (PlayGameServices.isSignedIn())
			PlayGameServices.showLeaderboard(GSConfig.LeaderBoardID);
		else
		{
			GameConfigs2015.ShowLeaderBoardsOnSignIn = true;
			Authenticate();
		}
	}

	public void ShowAchievements()
	{
		if (PlayGameServices.isSignedIn())
			PlayGameServices.showAchievements();
		else
		{
			GameConfigs2015.ShowAchievementsOnSignIn = true;
			Authenticate();
		}
	}

	void authenticationSucceededEvent(string param)
	{
		if (GameConfigs2015.ShowLeaderBoardsOnSignIn)
		{
			GameConfigs2015.ShowLeaderBoardsOnSignIn = false;
			ShowLeaderBoard();
		}
		if (GameConfigs2015.ShowAchievementsOnSignIn)
		{
			GameConfigs2015.ShowAchievementsOnSignIn = false;
			ShowAchievements();
		}
	}
}
