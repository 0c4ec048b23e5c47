using UnityEngine;
using System.IO;
using System.Xml;

/// <summary>
/// The game's settings and its config XML (exit image, new and more games, rate pop-up), kept across
/// scenes. The XML is read in Awake, so the Start and init of the others find it.
/// </summary>
public class gameConfigs : MonoBehaviour
{
	public static gameConfigs mee;

	// pages whose events runActions runs on GameConfigs2015
	public const string MENU_page = "MENU_page";
	public const string INGAME_page = "INGAME_page";
	public const string LEVELCOMPLETE_page = "LEVELCOMPLETE_page";

	public static bool ForMobile = true;
	public static float LcAdDelay = 1f;
	public static float LfAdDelay = 1f;
	public static string MoregameLink = "http://games-portal.example/moregames";
	public static string menuAdClickLink = "http://games-portal.example/menuad";
	public static string gamePackageID = "com.samplestudio.traintransportsimulator";
	// PlayerPrefs key: "Success" once ads are removed
	public static string NoAdsDone = "NoAdsPurchase";
	public static bool ismoreGamesShowing;
	public static string exitLink { get { return ExitPageImage.linkToTryMe; } }
	public string rateText { get { return GameConfigs2015.Rate_text; } }

	// the config XML is <gameXML_ID>.xml in the streaming assets
	public string gameXML_ID = "gameconfigs";
	public XmlDocument xmlDoc;
	public AsyncLevelLoadingAnim _AsyncLoader;

	// the game's Android plug-in
	public const string jarClass = "com.samplestudio.plugins.NativeCalls";

	void Awake()
	{
		mee = this;
		DontDestroyOnLoad(gameObject);
		xmlDoc = new XmlDocument();
		xmlDoc.Load(Path.Combine(Application.streamingAssetsPath, gameXML_ID + ".xml"));
	}

	void Start()
	{
		GameConfigs2015.mee.setMoreGames();
	}

	public void runActions(string page, int n = 0)
	{
		if (page == MENU_page)
			GameConfigs2015.mee.onMenuPageAdEvent();
		else if (page == INGAME_page)
			GameConfigs2015.mee.onIngamePageEvent();
		else if (page == LEVELCOMPLETE_page)
			GameConfigs2015.mee.onLevelCompletePageAdEvent();
	}

	// the loading wheel turns for 5 s
	public void showAsyncLoader()
	{
		_AsyncLoader.showme();
		_AsyncLoader.Invoke("hidemeNow", 5f);
	}

	public void jarToast(string msg)
	{
		new AndroidJavaClass(jarClass).CallStatic("jarToast", msg);
	}

	public static bool isGameInstalled(string packageID)
	{
		return new AndroidJavaClass(jarClass).CallStatic<bool>("isGameInstalled", packageID);
	}
}
