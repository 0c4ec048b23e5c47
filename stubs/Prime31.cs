// Plain stand-in for the Prime31 Play Game Services plug-in (PlayGameServices, GPGManager, GPGSnapshot,
// Utils): signed out unless the host (a test) signs a player in with PlayGameServices.signInForTest;
// the other calls log what they were asked. Events are raised at once.
using System;
using UnityEngine;

namespace Prime31
{
	public static class PlayGameServices
	{
		static string player;

		/// <summary>Host/test only: this player signs in; raises authenticationSucceededEvent with the id.</summary>
		public static void signInForTest(string playerId)
		{
			player = playerId;
			GPGManager.authenticationSucceeded(player);
		}

		/// <summary>Host/test only: signed out, no event listeners.</summary>
		public static void resetForTest()
		{
			player = null;
			GPGManager.clear();
		}

		public static bool isSignedIn() { return player != null; }

		public static void authenticate()
		{
			Debug.Log("PlayGameServices.authenticate");
			if (player != null)
				GPGManager.authenticationSucceeded(player);
			else
				GPGManager.authenticationFailed("not signed in");
		}

		public static void signOut()
		{
			Debug.Log("PlayGameServices.signOut");
			player = null;
			GPGManager.userSignedOut();
		}

		public static void showLeaderboard(string leaderboardId) { Debug.Log("PlayGameServices.showLeaderboard(" + leaderboardId + ")"); }
		public static void showAchievements() { Debug.Log("PlayGameServices.showAchievements"); }
		public static void submitScore(string leaderboardId, long score) { Debug.Log("PlayGameServices.submitScore(" + leaderboardId + ", " + score + ")"); }

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification = true)
		{
			Debug.Log("PlayGameServices.unlockAchievement(" + achievementId + ", " + showsCompletionNotification + ")");
		}
	}

	public static class GPGManager
	{
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;
		public static event Action userSignedOutEvent;

		internal static void authenticationSucceeded(string playerId) { if (authenticationSucceededEvent != null) authenticationSucceededEvent(playerId); }
		internal static void authenticationFailed(string error) { if (authenticationFailedEvent != null) authenticationFailedEvent(error); }
		internal static void userSignedOut() { if (userSignedOutEvent != null) userSignedOutEvent(); }

		internal static void clear()
		{
			authenticationSucceededEvent = null;
			authenticationFailedEvent = null;
			userSignedOutEvent = null;
		}
	}

	public class GPGSnapshot
	{
	}

	public static class Utils
	{
		public static void logObject(object obj) { Debug.Log(obj); }
	}
}
