// Plain stand-in for the Facebook plug-in (FB, namespace Facebook.MiniJSON): logged out unless the
// host (a test) logs in with FB.logInForTest; Feed logs what it was asked.
using UnityEngine;

public static class FB
{
	public static bool IsLoggedIn { get; private set; }

	/// <summary>Host/test only: logs the player in (true) or out (false).</summary>
	public static void logInForTest(bool loggedIn) { IsLoggedIn = loggedIn; }

	public static void Feed(string link = "")
	{
		Debug.Log("FB.Feed(" + link + ")");
	}
}

namespace Facebook.MiniJSON
{
	// Only the namespace is used (TrainSelectionHandler's using).
	static class NamespaceOnly
	{
	}
}
