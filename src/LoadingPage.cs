/*
 * Drives a loading screen: shows one train fact, waits two seconds, then asynchronously loads the
 * scene named in GlobalVariables.sSceneToBeLoaded. Start picks the fact and schedules
 * LoadNextScene. That method starts the loadLEvelTest coroutine, which stores the AsyncOperation
 * in _async. Update then copies its progress into the slider's fill each frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class LoadingPage : MonoBehaviour {
		
	private AsyncOperation _async;
	private bool ChangeScene;    	
    /// <summary>
    /// Static, so the counter keeps its value between visits to the loading page in one run, and
    /// each visit shows the next fact.
    /// </summary>
    public static int FactNum=0;
    public GameObject TrainImage;
    public Text Fact_text;
    private float timerVal;

    [SerializeField]
	private GUIProgressBar _ProgressBar;
	[SerializeField]
	private Image _ProgressBarSlider;

    [SerializeField]
    private bool IsRestMenuAnimation;

    
	public string[] Facts=new string[]{"America’s first steam locomotive lost a race to a horse.","The railroads also gave us standardized time zones.","Today’s bullet trains can top 300 mph.","Ore trains in Sweden traveling down to the coast generate five times the amount of electricity they use, powering nearby towns and the return trip for other trains.",
                                        "It is possible to travel from Portugal to Vietnam solely by train. At 17,000 km, this is the longest train journey in the world",
                                        "Hogwarts Express Train used in the Harry Potter movies is an actually train that runs even today in Scotland.",
                                        "In Moscow, stray dogs have learned to commute from the suburbs to the city. They reach the city, scavenge for food, then catch the train home in the evening.",
                                        "In 1869, Chinese and Irish laborers working on the Central Pacific Railway managed to lay down 10 miles of tracks in just one day. This accomplishment has not been matched even in modern times.",
                                        "Most train horns are based on musical chords.",
                                        "In parts of Cambodia people have made their own trains out of bamboo after regular services stopped running.",
                                        "There is a device known as a derailer. It is used to intentionally derail trains that enter into unauthorized areas."};

	private float targeTimer = 1.0f;

	void Awake () {
		GameObject a = new GameObject ();
		// Builds an empty GameObject and starts an iTween move on it, one unit-second tween along
		// x.
		iTween.MoveTo(a,iTween.Hash("x",10,"time",1.0f));
	}

	// Use this for initialization
	void Start () {
		ChangeScene = false;
		timerVal = 0;
		// The post-increment uses the current index, then advances it, and the modulo wraps it.
		// For example, FactNum 12 with 11 facts shows Facts[1] and leaves FactNum at 13.
		Fact_text.text = Facts[FactNum++ % Facts.Length];
		// Invoke finds the method by its string name, so renaming LoadNextScene silently stops the
		// load. The delay keeps the fact on screen for at least two seconds.
		Invoke ("LoadNextScene", 2.0f);		
		_ProgressBarSlider.fillAmount = 0.0f;
        // Resets the ISFromLoadingPage preference to 0 only on loading pages flagged as the
        // rest-menu animation.
        if (IsRestMenuAnimation)
        {           
            PlayerPrefs.SetInt("ISFromLoadingPage", 0);
        }

		if(gameConfigs.mee)
			gameConfigs.mee.showAsyncLoader();
	}

	void LoadNextScene()
	{
		Debug.Log ("aa");
		StartCoroutine(loadLEvelTest ());
	}

	IEnumerator loadLEvelTest() {
		
		// With no scene name the coroutine ends, and _async stays null, so the bar remains at
		// zero.
		if(GlobalVariables.sSceneToBeLoaded == string.Empty)
						yield break;
		Debug.Log("load scene : " + GlobalVariables.sSceneToBeLoaded);
		_async = Application.LoadLevelAsync(GlobalVariables.sSceneToBeLoaded);
		// Lets the new scene activate as soon as loading finishes, replacing this page.
		_async.allowSceneActivation = true;
		yield return _async;
	}
   
	// Update is called once per frame
	void Update () {
		if(!ChangeScene)
		{
			if(_async != null)
			{
				// The progress value, from 0 to 1, maps directly onto the image fill fraction.
				_ProgressBarSlider.fillAmount = _async.progress;
			}	 
		}
	}		
}
