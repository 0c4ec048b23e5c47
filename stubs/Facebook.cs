// Plain stand-in for the Facebook plug-in (FB, FBResult, FacebookDelegate, namespace Facebook.MiniJSON):
// logged out unless the host (a test) logs in with FB.logInForTest; every call logs what it was asked.
// Callbacks are called at once; while logged out they get an error.
using System;
using UnityEngine;

public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public string Error, Text = string.Empty;
}

public static class FB
{
	public static bool IsLoggedIn { get; private set; }
	public static bool IsInitialized { get; private set; }

	/// <summary>Host/test only: logs the player in (true) or out (false).</summary>
	public static void logInForTest(bool loggedIn) { IsLoggedIn = loggedIn; }

	public static void Init(Action onInitComplete, Action<bool> onHideUnity = null, string authResponse = null)
	{
		Debug.Log("FB.Init");
		IsInitialized = true;
		if (onInitComplete != null)
			onInitComplete();
	}

	public static void Login(string scope = "", FacebookDelegate callback = null)
	{
		Debug.Log("FB.Login(" + scope + ")");
		Answer(callback);
	}

	public static void Logout()
	{
		Debug.Log("FB.Logout");
		IsLoggedIn = false;
	}

	public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "",
		string linkDescription = "", string picture = "", FacebookDelegate callback = null)
	{
		Debug.Log("FB.Feed(" + string.Join(", ", toId, link, linkName, linkCaption, linkDescription, picture) + ")");
		Answer(callback);
	}

	static void Answer(FacebookDelegate callback)
	{
		if (callback != null)
			callback(new FBResult { Error = IsLoggedIn ? null : "not logged in" });
	}
}

namespace Facebook.MiniJSON
{
	// Only the namespace is used (TrainSelectionHandler's using).
	static class NamespaceOnly
	{
	}
}
