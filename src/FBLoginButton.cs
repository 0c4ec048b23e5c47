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
	}

	// "shareOnly": shares the game's store page
	public void extClick(string _type)
	{
		if (_type == "shareOnly")
			FB.Feed(link: GameConfigs2015.getLinkToUrl(gameConfigs.gamePackageID));
	}
}
