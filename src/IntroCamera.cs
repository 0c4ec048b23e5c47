/*
 * Flies the camera along the CamPoints path of CranePhysics as an intro, looking at the object
 * named "CraneView". It then hands over to CraneCameraControl and the crane control canvas.
 * Progress grows by 0.15 a second, so the whole path takes about 6.7 seconds. Setting
 * CarIntroViews to false ends the intro early. Either way, Update makes the swap and disables this
 * component.
 */
using UnityEngine;

public class IntroCamera : MonoBehaviour {
	
	private float PathPercent;
    public static IntroCamera Instance;
    private float pathpersecound = 0.15f;
    private Transform Target;
    private GameObject Craneui;
    [HideInInspector] public bool CarIntroViews;
	
	void Awake()
    {
        Craneui = GameObject.Find("CraneControls"); 
    }
	
	// Use this for initialization
	void Start () {
        Instance = this; 
        CarIntroViews = true;
        GetComponent<CraneCameraControl>().enabled = false;
        Craneui.GetComponent<Canvas>().enabled = false;
        // Target is looked up 0.2 s later; until then it is null, so the camera follows the path
        // without turning to face anything.
        Invoke("GetAllComponents", 0.2f); 
	}

    void GetAllComponents()
    {
        Target = GameObject.Find("CraneView").transform; 
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (CarIntroViews == false)
        {
            Craneui.GetComponent<Canvas>().enabled = true;
            GetComponent<CraneCameraControl>().enabled = true;
            GetComponent<IntroCamera>().enabled = false;
        }
        if (CarIntroViews == true)
        {
            PathPercent += pathpersecound * Time.smoothDeltaTime;
            if (CranePhysics.Instance)
            {
                iTween.PutOnPath(this.gameObject, CranePhysics.Instance.CamPoints, PathPercent);
            }
            //new define on target
            if (Target)
            {
                transform.LookAt(Target.transform);
            }

            if (PathPercent >= 1)
            {
                Craneui.GetComponent<Canvas>().enabled = true;
                GetComponent<CraneCameraControl>().enabled = true ;
                this.GetComponent<IntroCamera>().enabled = false ;
            }

        }
	}
}
