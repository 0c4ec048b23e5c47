/*
 * Keeps a loading wheel alive across scene loads; showing it activates the wheel, spins it
 * linearly once and fades it in, while hiding simply deactivates it.
 */
using UnityEngine;
public class AsyncLevelLoadingAnim : MonoBehaviour 
{
    public GameObject wheel;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

	void Start () {

	}

    public void showme()
    {
        wheel.SetActive(true);
        iTween.RotateBy(wheel, iTween.Hash("z", 7, "time", 5, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none));
        // Alpha is snapped to zero first so the following one-second fade always starts from fully
        // transparent.
        iTween.FadeTo(wheel, iTween.Hash("alpha", 0, "time", 0));
        iTween.FadeTo(wheel, iTween.Hash("alpha", 1f, "time", 1));
    }

    public void hideme()
    {
        wheel.SetActive(false);
    }

    void hidemeNow()
    {
        wheel.SetActive(false);
    }
}
