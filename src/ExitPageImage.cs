/*
 * Keeps the exit and more-games popups in one persistent singleton. Start defers init, which reads
 * the exitpopupimg node of the shared gameConfigs XML into static link fields and downloads its
 * image into img. Show and Hide branch on the loaded scene name: game scenes toggle the in-game
 * popup, menu scenes may defer to Canvas_Menu's CheckBack, and other scenes send GoHome. Several
 * branches flip gameConfigs.ismoreGamesShowing, so its value depends on which branches ran.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;
using System.Xml;
public class ExitPageImage : MonoBehaviour {
	
	public static ExitPageImage obj;
	public UnityEngine.UI.Image img;
	public UnityEngine.UI.Image img2;
	 
	public UnityEngine.UI.Image mgImg1;
	public UnityEngine.UI.Image mgImg2;
	public GameObject exitPop;
	public GameObject ingameExitPop;
	public GameObject moregamesPop;
	public static  bool   isLevelCompleted=false;
	public static bool isLevelFailed=false;
	public static string linkToTryMe=string.Empty;
	public static string linkToTryMeImageLink=string.Empty;
	public static string Linktonavigate=string.Empty; 
	private void Awake()
	{
		
		// The object survives scene loads, so obj keeps pointing at it; any later instance's Awake
		// overwrites obj.
		DontDestroyOnLoad(gameObject);
			obj=this;
			if(exitPop!=null){
			}
			if(ingameExitPop!=null){
			}
	}
	// Use this for initialization
	void Start () {
		// A zero-delay Invoke runs init after Start returns rather than inside it.
		Invoke("init",0f);
	
	}
	public void init(){
		// If the config singleton or its XML is not ready, nothing is loaded and nothing retries
		// here, so linkToTryMe stays empty.
		if(gameConfigs.mee  &&  gameConfigs.mee.xmlDoc!=null){
		XmlNode node=gameConfigs.mee.xmlDoc.SelectNodes("gameconfigs/exitpopupimg")[0];
			
		linkToTryMe = node.Attributes.GetNamedItem("linkto").Value;
		linkToTryMeImageLink = node.Attributes.GetNamedItem("img").Value;
		StartCoroutine(LoadImage());
			
		Debug.Log ("Exit image loading in start....");
	}
	}
	
	IEnumerator LoadImage(){
		
		Debug.Log ("Exit image loading....");
		WWW forImage = new WWW(linkToTryMeImageLink);
		yield return forImage;
		
		if(forImage!=null){
			if(forImage.error==null){
				
				Texture2D tex=forImage.texture;
				Debug.Log (linkToTryMeImageLink + "  : Exit image loaded.... "+tex);
				// The sprite spans the whole texture with its pivot at the bottom-left;
				// overrideSprite changes what is drawn while img.sprite stays as it was.
				Sprite spr=Sprite.Create(tex,new Rect(0,0,tex.width,tex.height),Vector2.zero);
				img.overrideSprite=spr;
			
			}
		}
		
	}
	
	public  void AfterClick()
	{
		if(gameConfigs.mee  && gameConfigs.mee.xmlDoc!=null){
			XmlNode node=gameConfigs.mee.xmlDoc.SelectNodes("gameconfigs/exitpopupimg")[0];
			
			string tryLink = node.Attributes.GetNamedItem("linkto").Value;
			
			// The link is read again from the XML, but the length check uses the static stored by
			// init, so nothing opens until init has stored a link longer than two characters.
			if( tryLink!=null && linkToTryMe.Length>2) {
			Debug.Log ("qa  EXITPAGE=" + tryLink);
			
				
				Application.OpenURL(tryLink);
			
			}
			else{
				
			}
			
			
			
			
	}
	}
	
	
	
	
	
	public  void moregamesTarget()
	{
		// This needs GameConfigs2015.setMoreGames to have filled the link array first.
		string moreGamesLink = GameConfigs2015.allMoregamesLinkData[0];
		Debug.Log ("exy : "+moreGamesLink);
		Application.OpenURL(moreGamesLink);
		
	}
	
	
	void OnMouseDown() {
     }

	public void Show(){

		// An open more-games popup makes Show act as a back step: it closes that popup, flips the
		// flag and stops.
		if(moregamesPop.activeSelf){
			moregamesPop.SetActive(false);
			Debug.Log("false aindhi ");
			gameConfigs.ismoreGamesShowing=!gameConfigs.ismoreGamesShowing;
			return;
		}

		gameObject.SetActive(true);

		
		if(Application.loadedLevelName.Contains("Game_") && !isLevelCompleted && !isLevelFailed) {
			ingameExitPop.SetActive(true);
		}else if(Application.loadedLevelName.Contains("MENU")) {

			if(GameObject.Find("Menu")!=null &&  GameObject.Find("Menu").activeSelf==true){

				if(GameObject.Find("StorePage")!=null && GameObject.Find("StorePage").activeSelf==true){
					GameObject.Find("Canvas_Menu").SendMessage("CheckBack");
				}else if(GameObject.Find("DailBonus")!=null && GameObject.Find("DailBonus").activeSelf==true){
					GameObject.Find("Canvas_Menu").SendMessage("CheckBack");
					gameConfigs.ismoreGamesShowing=!gameConfigs.ismoreGamesShowing;
				}else{
					exitPop.SetActive(true);
				}
				
			}else{
				GameObject.Find("Canvas_Menu").SendMessage("CheckBack");
				gameConfigs.ismoreGamesShowing=!gameConfigs.ismoreGamesShowing;
			}
		
		}else{
			GameObject.Find ("GAMECONTROLLER").SendMessage("GoHome");

			gameConfigs.ismoreGamesShowing=!gameConfigs.ismoreGamesShowing;
		
		}
		
		
		
		
	}
	public void Hide(){
		moregamesPop.SetActive(false);
		if(Application.loadedLevelName.Contains("Game_")) {
			ingameExitPop.SetActive(false);
		}else if(Application.loadedLevelName.Contains("MENU")) {
			
			if(GameObject.Find("Menu")!=null &&  GameObject.Find("Menu").activeSelf==true){

				if(GameObject.Find("StorePage")!=null && GameObject.Find("StorePage").activeSelf==true){
					GameObject.Find("Canvas_Menu").SendMessage("CheckBack");
				}else{
					exitPop.SetActive(false);
				}

			}else{
				GameObject.Find("Canvas_Menu").SendMessage("CheckBack");
				gameConfigs.ismoreGamesShowing=!gameConfigs.ismoreGamesShowing;
			}
			
		}else{
			exitPop.SetActive(false);

			gameConfigs.ismoreGamesShowing=!gameConfigs.ismoreGamesShowing;
		}
		// Every canvas whose name differs from this object's name is collected, switched off at
		// once, then switched back on after 0.25 seconds by the second coroutine.
		_cavasref = FindObjectsOfType<Canvas>();
		_canvas.Clear();
		for (int i = 0; i < _cavasref.Length; i++) {
			if(_cavasref[i].name != name)
			{
				_canvas.Add(_cavasref[i]);
			}
		}
		StartCoroutine(Resetcanvas(0f,false));
		StartCoroutine(Resetcanvas(0.25f,true));
	}
	public Canvas[] _cavasref;
	public System.Collections.Generic.List<Canvas> _canvas;
	IEnumerator Resetcanvas(float sec = 0, bool Status = false)
	{
		yield return new WaitForSeconds(sec);
		for (int i = 0; i < _canvas.Count; i++) {
			_canvas[i].enabled = Status;
		}
	}
	
	
	public void ExitYes(){
		
			Application.Quit();

	
		
	}
	public void ExitNo(){
		// Hide may already have flipped the flag. In a menu scene with Menu active and StorePage
		// inactive, Hide only closes exitPop and the flag flips once. In a scene that is neither a
		// game nor a menu scene, Hide flips it and this line flips it back.
		Hide();
		gameConfigs.ismoreGamesShowing=!gameConfigs.ismoreGamesShowing;
	}

	
	public void showMoreGames()
	{	gameObject.SetActive(true);
		moregamesPop.SetActive(true);
	}
	
	public void FeedBack(string str="Standard")
	{
	
	}

}
