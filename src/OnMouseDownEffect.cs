/*
 * Plays brief iTween feedback when the object is clicked. The effects are chosen by the scale,
 * fade and posY flags, and several can run together.
 */
using UnityEngine;

public class OnMouseDownEffect : MonoBehaviour {

	bool tweenExist = false;
	public bool scale = false;
	public bool fade =false;
	public bool posY  = false;
	void OnMouseDown () {
		
		// Ignores clicks while any iTween is already on the object, so effects don't stack.
		if(GetComponent<iTween>())
			return;
		if(scale == true)
		{
			// Starts at 80% of the current x and y scale, and at z 0.5, then tweens back to the
			// current scale over half a second.
			iTween.ScaleFrom(gameObject,iTween.Hash("x",gameObject.transform.localScale.x * (0.8f),
				                                      "y",gameObject.transform.localScale.y * (0.8f),
				                                      "z",0.5f,
				                                      "time",0.5f));
		}
		if(fade == true)
			iTween.FadeFrom(gameObject, iTween.Hash("a",0.5f, "time",0.5f));
		if(posY == true)
			iTween.MoveFrom(gameObject, iTween.Hash("y", gameObject.transform.localPosition.y -0.1f, "time",0.5f, "islocal",true));
	}
}
