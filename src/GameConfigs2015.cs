/*
 * Persistent singleton holding shared game settings, PlayerPrefs defaults, Play Games sign-in
 * state and cross-promotion data. Awake hooks the sign-in events and signs in again when an
 * earlier sign-in was stored, and Start seeds missing PlayerPrefs and counts launches.
 * onMenuPageAdEvent and setMoreGames read gameConfigs.mee.xmlDoc, so it must be loaded. They fill
 * the static arrays that refreshNewGameData, the image coroutines and
 * ExitPageImage.moregamesTarget read. The new-game claim flow keeps its state in PlayerPrefs:
 * downLoadNewGame stores the chosen package under CClaiming, and cliamNow checks that it is
 * installed, moves it to Cdone and raises ClaimedSuccessEvent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Xml;
using System.Text;
using Parse;
public class GameConfigs2015 : MonoBehaviour
{
    public delegate void ClaimedSuccess();
    public delegate void CheckSkipLevel();

    #region ---------------EVENTS-------------------

    public static event ClaimedSuccess ClaimedSuccessEvent;
    
    public delegate void UpdateXML();
    public static event UpdateXML UpdateXMLEvent;
    /// <summary>
    /// The assigned value is ignored; any assignment raises UpdateXMLEvent, or does nothing when it
    /// has no subscribers.
    /// </summary>
    public static bool ShouldUpdateXML { set { if (UpdateXMLEvent != null) UpdateXMLEvent(); } }
    public static event UpdateXML CheckSkipLevelEvent;
    public static void SetSkipLevel()
    {
        if (CheckSkipLevelEvent != null)
            CheckSkipLevelEvent();
    }

    #endregion EVENTS

	/// <summary>
	/// This key exists only after a successful sign-in and is deleted on sign-out; Awake uses its
	/// presence to sign in again.
	/// </summary>
	public const string PGS_KEY = "PGSSignedIn";
	public static GameConfigs2015 mee;
	public bool GotUnlimitedLives = false;
	public static bool isAIActivated = false;
	public static bool isNewUser = true;
	public static bool isFullMsgCame = false;
	public static bool ShowLeaderBoardsOnSignIn = false;
	public static bool ShowAchievementsOnSignIn = false;
	public static bool CSignIn = false;
	public string PushMessage;
	public Sprite[] _GPGSSpr;
	public static string receivedReferrer = string.Empty;
	/// <summary>
	/// Blocks overlapping referrer uploads; it is cleared when referrerstore finishes or when
	/// myreferrer decides there is nothing to send.
	/// </summary>
	bool processingRef = false;
	//for parse
	
    public static ParseObject myQuits;
	public static ParseObject myPurchases;
	public static ParseObject myLFs;
	public static ParseObject myLCs;
	public static ParseObject myOthers;
	public static ParseObject myLL;
	public static ParseObject myGameClose;
	public static ParseObject moreClicks;
	/// <summary>
	/// Indexed like the newgame nodes; installed games leave null slots, which refreshNewGameData
	/// skips.
	/// </summary>
	static string[] allgamesData;
	public static string[] allMoregamesImgData;
	public static string[] allMoregamesLinkData;
    public static string DownLoadFreegameData;
    public static string DownLoadFreegameImg;
    static string newGamesPngLocation =string.Empty;
	/// <summary>
	/// Keyed by image URL, so each more-games image is stored once.
	/// </summary>
	public static Dictionary<string, Texture> MoreGameImages = new Dictionary<string, Texture>();
	public static bool PromoCodeActivated = false;
	public static Texture newGamePic;
    public static Texture FreeDownloaadGamePic;
	public static string currenGame = string.Empty;
	static string MoreGamesPngLocation =string.Empty;
	/// <summary>
	/// setMoreGames appends level numbers from the ratepopup node here.
	/// </summary>
	public static List<int> RateLevels_ex = new List<int>();
	public static int Coins_rate = 0;
	public static string Rate_text;
    private void OnEnable()
    {
       
    }
    private void OnDisable()
    {
               
    }
	void Start()
	{
		Debug.Log("Menuad" + gameConfigs.menuAdClickLink);
        
		
		// Runs only for a player who has GivenLives but neither Limit nor PastryCurrentVersion.
		if (PlayerPrefs.HasKey("GivenLives") && !PlayerPrefs.HasKey("Limit") && !PlayerPrefs.HasKey("PastryCurrentVersion")) {
			PlayerPrefs.SetFloat("Limit", 24);
			PlayerPrefs.SetFloat("Trainsimulator2k16CurrentVersion", 1.1f);
		}
		
		if (PlayerPrefs.HasKey("GivenLives")) {
		}
		// Each default below is written only when its key is missing, so existing progress is
		// never reset; a first launch starts with 10 coins, 3 keys and 1 mission unlocked.
		if (!PlayerPrefs.HasKey(gameConfigs.NoAdsDone)) {
			PlayerPrefs.SetString(gameConfigs.NoAdsDone, "false");
		}
		if (!PlayerPrefs.HasKey(GameEnums.Distance)) {
			PlayerPrefs.SetInt(GameEnums.Distance, 0);
		}
		if (!PlayerPrefs.HasKey(GameEnums.Coins)) {
			PlayerPrefs.SetInt(GameEnums.Coins, 10);
		}
		if (!PlayerPrefs.HasKey(GameEnums.Keys)) {
			PlayerPrefs.SetInt(GameEnums.Keys, 3);
		}
		if (!PlayerPrefs.HasKey(GameEnums.missionsUnlocked)) {
			PlayerPrefs.SetInt(GameEnums.missionsUnlocked, 1);
		}

		// Incremented on every Start, so the first launch stores 1.
		PlayerPrefs.SetInt ("gameOpenCount", PlayerPrefs.GetInt ("gameOpenCount", 0) + 1);
		// On the first launch this is set to 1 and then raised by one each launch; a third launch
		// stores 3.
		if (!PlayerPrefs.HasKey("fbloginandinvite")) {

			PlayerPrefs.SetInt ("fbloginandinvite", 1);
		} else {
			PlayerPrefs.SetInt ("fbloginandinvite", PlayerPrefs.GetInt ("fbloginandinvite", 1) + 1);
		}
		

	}


	void Awake()
	{
		// Set in Awake so other scripts can use mee from their Start; a second instance would
		// replace it.
		mee = this;

		DontDestroyOnLoad(gameObject);

		// The newuser key is written on the first run, so only that first session counts as a new
		// user.
		if (PlayerPrefs.HasKey("newuser"))
			isNewUser = false;
		else
			PlayerPrefs.SetString("newuser", "false");

        Prime31.GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
        Prime31.GPGManager.userSignedOutEvent += userSignedOutEvent;
		Prime31.GPGManager.authenticationFailedEvent += HandleauthenticationFailedEvent;
		Debug.Log ("authenticate?");
		if (PlayerPrefs.HasKey(PGS_KEY))
		{
			Debug.Log ("authenticate?---");
			Prime31.PlayGameServices.authenticate();
		}
	}

    /// <summary>
    /// Clearing both flags drops any leaderboard or achievement display that was waiting for
    /// sign-in.
    /// </summary>
    void HandleauthenticationFailedEvent(string obj)
    {
        Debug.Log("devlog Authentication failed because of : " + obj);
		ShowAchievementsOnSignIn = false;
		ShowLeaderBoardsOnSignIn = false;
    }

	/// <summary>
	/// _GPGSSpr needs two entries: index 1 marks signed in here and index 0 marks signed out in
	/// userSignedOutEvent. The sprite swap happens only in MenuScene.
	/// </summary>
	void authenticationSucceededEvent(string param)
	{
		Debug.Log("Unity authenticationSucceededEvent1");
		PlayerPrefs.SetString(PGS_KEY, param);
		PlayerSigned(true);
		
        if (Application.loadedLevelName == "MenuScene")
        {
            GameObject.Find("SignIn").GetComponent<Image>().sprite = _GPGSSpr[1];
        }
		
		
	}

	public void PlayerSigned(bool signedIn)
	{
		CSignIn = signedIn;
	}
	
	void userSignedOutEvent()
	{
		PlayerPrefs.DeleteKey(PGS_KEY);
		PlayerSigned(false);
		
        if (Application.loadedLevelName == "MenuScene")
        {
            GameObject.Find("SignIn").GetComponent<Image>().sprite = _GPGSSpr[0];
        }
		
		
	}

	void finishedSharingEvent(string errorOrNull)
	{
		// Null and empty both mean the share succeeded.
		if (errorOrNull == string.Empty || errorOrNull == null) {
			PlayerPrefs.SetInt("gplussharedone", 1);
		}
	}
	
	
	public static void moreGames()
	{
		Debug.Log(gameConfigs.MoregameLink);
		Application.OpenURL(gameConfigs.MoregameLink);
	}
	
	
	
	
	public void OnRateClicked(string clicked)
	{
		// Only the exact string yes records a rating.
		if (string.Equals(clicked, "yes")) {
					PlayerPrefs.SetString("rated", "true");

		}
	}

	public void fbdone()
    {
    }
    /// <summary>
    /// sentref holds either a referrer still waiting to be sent or yes once an upload has
    /// succeeded. Trace: the first call with abc_x stores and sends it; if that fails, a later call
    /// with an empty string goes to the else branch, sees that the stored value is not yes and is
    /// longer than three characters, and retries with it. After a success every call only clears
    /// processingRef.
    /// </summary>
    public void myreferrer(string myref)
    {
		if (processingRef)return;
		processingRef = true;
		if (PlayerPrefs.GetString("sentref", "no") != "yes" && myref.Length > 2) {
			print("devlog unity got referrer GC2015 =" + myref);
			receivedReferrer=myref;

			PlayerPrefs.SetString("sentref", myref);
			StartCoroutine(referrerstore(myref));
		} else {
			
			if (PlayerPrefs.GetString("sentref", "no") != "yes" && PlayerPrefs.GetString("sentref").Length > 3) {
				print("devlog referrer GC2015 failed last time trying now..=" + PlayerPrefs.GetString("sentref"));
				StartCoroutine(referrerstore(PlayerPrefs.GetString("sentref")));
			} else {
				processingRef = false;
			}
		}
    }
	/// <summary>
	/// yes grants 275 coins once, guarded by IsPromocodeUsed; 100 coins become 375. Every other
	/// value shows the invalid toast, including the exact-match codes checked below, which still
	/// take effect.
	/// </summary>
	public void onPromoCode(string dataa)
	{
		if (dataa == "yes") {
		if(String.IsNullOrEmpty(PlayerPrefs.GetString ("IsPromocodeUsed",string.Empty))){
			
				PlayerPrefs.SetString("IsPromocodeUsed","Used");
				gameConfigs.mee.jarToast("Successfully Promo Code activated..!");
				int ccs = PlayerPrefs.GetInt ("GAMEKEY4COINS");
				ccs += 275;
				PlayerPrefs.SetInt ("GAMEKEY4COINS", ccs);
				PromoCodeActivated = true;
				if (GameObject.Find ("totalcoins")) {
					GameObject.Find ("totalcoins").GetComponent<TextMesh> ().text =PlayerPrefs.GetInt ("GAMEKEY4COINS").ToString ();
				}
		}else{
			gameConfigs.mee.jarToast("Promo Code already used..!");
		}
		} else {
			gameConfigs.mee.jarToast("Promo Code Invalid..!");
		}
		// These exact-match codes have no once-only guard; each one overwrites a stored unlock
		// value or adds 10000 coins every time it is entered.
		if (dataa == "bribevia393") {
			PlayerPrefs.SetInt("levelsUnlock_87",550);
			gameConfigs.mee.jarToast("All Level Unlocked...Go to menu and come back..");
		}
		if (dataa == "bribevia320") {
			PlayerPrefs.SetInt("levelsUnlock_87",320);
			gameConfigs.mee.jarToast("320 Level Unlocked...Go to menu and come back..");
		}
		if (dataa == "bribevia100") {
			PlayerPrefs.SetInt("levelsUnlock_87",100);
			gameConfigs.mee.jarToast("100 Level Unlocked...Go to menu and come back..");
		}
		if (dataa == "timuzdc393") {
			PlayerPrefs.SetInt("levelsUnlockDaillyChallenge",20);
			gameConfigs.mee.jarToast(" Level Unlocked DC...Go to menu and come back..");
		}
		if (dataa == "timuzcoins393") {
			int ccs = PlayerPrefs.GetInt ("GAMEKEY4COINS");
			ccs += 10000;
			PlayerPrefs.SetInt ("GAMEKEY4COINS", ccs);
			PromoCodeActivated = true;
			if (GameObject.Find ("totalcoins")) {
				GameObject.Find ("totalcoins").GetComponent<TextMesh> ().text =PlayerPrefs.GetInt ("GAMEKEY4COINS").ToString ();
			}
		}
	}
	public void OnEmail(string email)
	{
		// The value no means the player declined to give an address.
		if (email != "no") {
			print("devlog got email and sending ="+email);
			StartCoroutine (storeEmail (email));  
		} else {
			
			print("devlog user email not giving..");

				
		}
	}
	IEnumerator storeEmail(string email)
	{
		// Only the text before the first dot is kept, so abc.xml becomes abc.
		if (email.Contains(".xml")) {
			
			
			email= email.Split('.') [0];
			
		}
		
		// The address is URL-escaped and sent with the game's XML id; the result is only logged.
		WWW www = new WWW("http://games-portal.example/apps/emailid.php?emailid="+WWW.EscapeURL(email)+"&gameno="+gameConfigs.mee.gameXML_ID);
		yield return www;

		if (www.error == null) {
			print("devlog stored email to server..");

		}
	}
	
	IEnumerator referrerstore(string referrer)

	{
		
		string url;
		// Only the part before the first underscore and the part after it are used: src_promo
		// sends download_from=src and d_type=promo, and any further segments are dropped.
		if (referrer.Contains("_")) {
			
			string  d_type= referrer.Split('_')[1];
			url="http://download-tracker.example/gamedownload/download.php?download_from="+WWW.EscapeURL(referrer.Split('_')[0])+"&download_to="+gameConfigs.gamePackageID+"&d_type="+WWW.EscapeURL(d_type);
		}else{
			url="http://download-tracker.example/gamedownload/download.php?download_from="+WWW.EscapeURL(referrer)+"&download_to="+gameConfigs.gamePackageID;
		}
		WWW www = new WWW(url);
		yield return www;
		
		// Cleared before the result is checked, so a failed upload can be retried by a later
		// myreferrer call.
		processingRef = false;
		
		if (www.error == null) {
			print("devlog stored referrer to server..");
			PlayerPrefs.SetString("sentref","yes");
			
		} else {
			print("devlog Error at referrer to server.." + www.error);
		}
	}

	public void onMenuPageAdEvent()
	{
		
		// Exceptions from the plus-button setup are swallowed so the XML reading below still runs.
		try{
				if(PlusButtonsAPIExample.mee){
					
					Debug.LogWarning("Creating Button GPlus");
				PlusButtonsAPIExample.mee.CreatePlusButtons();
				PlusButtonsAPIExample.mee.HideButtons();
				}
			}catch(Exception){
				
		}
		
		newGamesPngLocation=gameConfigs.mee.xmlDoc.SelectNodes("gameconfigs/gamepngs")[0].Attributes.GetNamedItem("FolderLocation").Value;
		
		int newGameCount=gameConfigs.mee.xmlDoc.SelectNodes("gameconfigs/newgame").Count;
		// The array is sized to every newgame node, but only uninstalled games get an entry.
		allgamesData=new string[newGameCount];
		
		for(int i=0; i<newGameCount;i++){
			XmlNode newGame=gameConfigs.mee.xmlDoc.SelectNodes("gameconfigs/newgame")[i];
			string game=newGame.Attributes.GetNamedItem("packageID").Value;

			if(!gameConfigs.isGameInstalled(game)){
			
				allgamesData[i]=game;
				
			}else{
			}
		}
		refreshNewGameData();
		
		ParseQuery<ParseObject> query = ParseObject.GetQuery("Quits");
		// The callback runs after the Quits query finishes. Each row fills every static field
		// whose boolean flag it has set, and a later row with the same flag replaces an earlier
		// one.
		query.FindAsync().ContinueWith(t =>
		                               {
			IEnumerable<ParseObject> results = t.Result;
			foreach (ParseObject temp in results)
			{    
				
				
				if (temp.ContainsKey("isToday") && temp.Get<bool>("isToday"))
				{
					myQuits = temp;
				}
				
				if (temp.ContainsKey("isPaid") && temp.Get<bool>("isPaid"))
				{
					myPurchases = temp;
					
				}
				if (temp.ContainsKey("isLC") && temp.Get<bool>("isLC"))
				{
					myLCs = temp;
					
				}
				if (temp.ContainsKey("isLF") && temp.Get<bool>("isLF"))
				{
					myLFs = temp;
					
				}
				if (temp.ContainsKey("isOther") && temp.Get<bool>("isOther"))
				{
					myOthers = temp;
					// A row flagged isOther gets NU incremented for a new user, plus X86, or OU
					// otherwise, and is saved, so each run of this adds one count.
					string key="OU";
					if(isNewUser){
						key="NU";	
					}
					myOthers.Increment(key);
					if(key=="NU"){
						myOthers.Increment("X86");
					}
					
					myOthers.SaveAsync();
					
				}
				if (temp.ContainsKey("isLL") && temp.Get<bool>("isLL"))
				{
					myLL = temp;
					
				}
				if (temp.ContainsKey("isGameClose") && temp.Get<bool>("isGameClose"))
				{
					myGameClose = temp;
					
				}
			}
			
                                   
			
		});
	}


	public void onLevelCompletePageAdEvent()
	{
		

	}


	public void onLevelFailPageAdEvent()
	{
		
	}


 
	public  void onIngamePageEvent()
	{
		

	}

    

    public void onOthersPageAdEvent()
	{
		
	}



	public      void OnNoAdsMessageOkay(string message)
	{
		
		
	
	}



    #region MoreGames

	

	public static string getPngUrl(string str){
		// Takes the third dot-separated segment of the package id, so com.abc.train gives the
		// folder plus train.jpg; ids with fewer than three segments throw.
		return MoreGamesPngLocation+str.Split('.')[2]+".jpg";
	}
	
	public static string getLinkToUrl(string str){
		return "market://details?id="+str;
	}
	
	/// <summary>
	/// A pending claim in CClaiming takes priority. Otherwise the first uninstalled game whose id
	/// is not a substring of the newgames list is chosen, and its picture is loaded.
	/// </summary>
	public static void refreshNewGameData(){
		
		newGamePic=null;
		currenGame=string.Empty;
		if(PlayerPrefs.GetString("CClaiming",string.Empty)!=string.Empty){
			currenGame=PlayerPrefs.GetString("CClaiming");
			string url=getPngUrl(PlayerPrefs.GetString("CClaiming"));
			print("--- image load link 111:::"+url);
			// The method is static, so it needs mee to run coroutines.
			mee.StartCoroutine(loadImage(url));
		}else{
			foreach(string game in allgamesData){
				if(game!=null && !PlayerPrefs.GetString("newgames",string.Empty).Contains(game)  ){
					currenGame=game;
					string url=getPngUrl(currenGame);
					print("--- image load link 2222:::"+url);
					mee.StartCoroutine(loadImage(url));

					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Uses the current currenGame as the pending claim and appends _ plus its id to newgames, so
	/// refreshNewGameData will not offer it again.
	/// </summary>
	public static void downLoadNewGame(){
		
		PlayerPrefs.SetString("CClaiming",currenGame);
		
		string choose=PlayerPrefs.GetString("newgames",string.Empty)+"_"+currenGame;
		PlayerPrefs.SetString("newgames",choose);
		gameConfigs.mee.jarToast("Come back and Claim after installed the game");
		Application.OpenURL(	"market://details?id="+PlayerPrefs.GetString("CClaiming")+"&referrer=TrainSim2016_2lives"); 
		
	}
	
	public static bool cliamNow(){
		currenGame=PlayerPrefs.GetString("CClaiming",string.Empty);
		// The claim succeeds only when the pending game is now installed. Otherwise mee opens its
		// store page after one second.
		if(currenGame!=string.Empty && gameConfigs.isGameInstalled(currenGame)){
			// Cdone keeps the last claimed id. Clearing CClaiming lets refreshNewGameData pick the
			// next game.
			PlayerPrefs.SetString("Cdone",PlayerPrefs.GetString("CClaiming",string.Empty));
			PlayerPrefs.SetString("CClaiming",string.Empty);
			if(ClaimedSuccessEvent!=null){
				ClaimedSuccessEvent();
			}
			gameConfigs.mee.jarToast("Congrats! You have earned 2 FREE Lives!");
			
			currenGame=string.Empty;
			refreshNewGameData();
			return true;
		}else{
			
			gameConfigs.mee.jarToast("Install Game to claim Lives.");
			mee.Invoke("openClaimingGame",1f);
			return false;
		}
	}

	void openClaimingGame(){
		
		Application.OpenURL(	"market://details?id="+PlayerPrefs.GetString("CClaiming")+"&referrer=TrainSim2016_2lives"); 
	}

    
	public static IEnumerator loadImage(string url)
	{
		WWW loadpng = new WWW(url);
		yield return loadpng;
		// Only a successful download sets newGamePic; refreshNewGameData cleared it beforehand, so
		// a failure leaves it null.
		if ( loadpng.error == null)
		{
			newGamePic = loadpng.texture;
		}
		else
		{
			Debug.Log("devlog no Image Loaded.."+loadpng.error);
		}
	}

	/// <summary>
	/// With the default of 3 tries, failures retry up to three attempts five seconds apart; each
	/// retry is a new coroutine on mee. Only the first image stored for a URL is kept.
	/// </summary>
	public static IEnumerator loadMgImage(int index, int tries = 3)
	{
		WWW loadpng = new WWW(allMoregamesImgData[index]);
		yield return loadpng;
		if (loadpng != null && loadpng.error == null)
		{
				Texture GamePic = loadpng.texture;
				if (!MoreGameImages.ContainsKey(
				          allMoregamesImgData[index]))
				{
					MoreGameImages.Add(
					  allMoregamesImgData[index],
					     GamePic);
				}
				
		}		else if (tries > 1)
		{
			yield return new WaitForSeconds(5f);
			mee.StartCoroutine(loadMgImage(
				   index, tries - 1));
		}

	}

    /// <summary>
    /// Retries the same way as loadMgImage, but fills FreeDownloaadGamePic.
    /// </summary>
    public static IEnumerator DownloadGameImage(int tries = 3)
    {
        WWW loadpng = new WWW(DownLoadFreegameImg);
        yield return loadpng;
        if (loadpng != null && loadpng.error == null)
        {
                FreeDownloaadGamePic = loadpng.texture;
        }
        else if (tries > 1)
        {
            yield return new WaitForSeconds(5f);
            mee.StartCoroutine(DownloadGameImage(tries - 1));
        }
    }

    void loadSnapshotSucceededEvent(Prime31.GPGSnapshot snapshot)
    {
        Debug.Log("devlog5 loadSnapshotSucceededEvent");
        Prime31.Utils.logObject(snapshot);
    }
    void loadSnapshotFailedEvent(string error)
    {
        Debug.Log("devlog5 loadSnapshotFailedEvent: " + error);
    }
    void saveSnapshotSucceededEvent()
    {
        		     Debug.Log("devlog5  saveSnapshotSucceededEvent");
    }
    void saveSnapshotFailedEvent(string error)
    {
				    Debug.Log("devlog5 saveSnapshotFailedEvent: " + error);
    }


	/// <summary>
	/// The DownLoadFreegame and moregamepngs nodes are optional here, but the ratepopup node and
	/// its numeric ratecoins are required.
	/// </summary>
	public void setMoreGames()
    {
       Debug.Log("Free DownLoad:=" + gameConfigs.mee.xmlDoc.SelectNodes("gameconfigs/DownLoadFreegame")[0]);        
       if (gameConfigs.mee.xmlDoc.SelectNodes("gameconfigs/DownLoadFreegame")[0]!=null)
       {
           DownLoadFreegameImg = gameConfigs.mee.xmlDoc.SelectNodes("gameconfigs/DownLoadFreegame")[0].Attributes.GetNamedItem("FreegameImg").Value;
           DownLoadFreegameData = gameConfigs.mee.xmlDoc.SelectNodes("gameconfigs/DownLoadFreegame")[0].Attributes.GetNamedItem("FreegameLink").Value;
	
           mee.StartCoroutine(DownloadGameImage());
       }
       if (gameConfigs.mee.xmlDoc.SelectNodes("gameconfigs/moregamepngs")[0]!=null)
       {
           MoreGamesPngLocation = gameConfigs.mee.xmlDoc.SelectNodes("gameconfigs/moregamepngs")[0].Attributes.GetNamedItem("FolderLocation").Value;
          
           int moreGameCount = gameConfigs.mee.xmlDoc.SelectNodes("gameconfigs/moregame").Count;
           allMoregamesImgData = new string[moreGameCount];
           allMoregamesLinkData = new string[moreGameCount];
           for (int i = 0; i < moreGameCount; i++)
           {
               XmlNode moreGame = gameConfigs.mee.xmlDoc.SelectNodes("gameconfigs/moregame")[i];
               string mg = moreGame.Attributes.GetNamedItem("packageID").Value;
               allMoregamesImgData[i] = getPngUrl(mg);
               allMoregamesLinkData[i] = getLinkToUrl(mg);
               // The image URL at index i is assigned above, before the coroutine reads it.
               mee.StartCoroutine(loadMgImage(i));
               print("No=" + i + " MoreImg=" + allMoregamesImgData[i] + " linkto=" + allMoregamesLinkData[i]);

           }

       }
		
		
		
		XmlNode ratePopUp=gameConfigs.mee.xmlDoc.SelectNodes("gameconfigs/ratepopup")[0];
		string lvlList=ratePopUp.Attributes.GetNamedItem("levelNums").Value;
		// Holds the single level when no underscore is present; 5_12_20 instead splits into 5, 12
		// and 20, each parsed and appended.
		string[] levels=new string[1];

		Coins_rate=int.Parse(ratePopUp.Attributes.GetNamedItem("ratecoins").Value);
		Rate_text=ratePopUp.Attributes.GetNamedItem("ratemsg").Value;
		if (lvlList.Contains ("_")) {
			levels = lvlList.Split ('_');
		} else {
			levels[0]=lvlList;
		}
		if (levels.Length > 0) {
			for (int i = 0; i < levels.Length; i++) {
				RateLevels_ex.Add(int.Parse(levels[i]));
			}
		}

    }







    #endregion MoreGames
}
