using UnityEngine;

/// <summary>
/// Facebook sharing, kept across scenes.
/// </summary>
public class FBLoginButton : MonoBehaviour
{
	public static FBLoginButton Obj;

	void Awake()
	{
		Obj = this;
		DontDestroyOnLoad(gameObject);
		FB.Init(null);
	}

	// "shareOnly": shares the game's store page
	public void extClick(string _type)
	{
		if (_type == "shareOnly")
			FB.Feed(link: "https://play.google.com/store/apps/details?id=" + gameConfigs.gamePackageID);
	}
}
