/*
 * Shrinks a UI button at once on pointer down, and on pointer up iTween eases it back over 0.25
 * seconds to the scale saved in Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIButtonClickAnimation : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	Vector3 mv_ButtonScale;
	// Use this for initialization
	void Start () 
	{
		mv_ButtonScale = this.transform.localScale;
	}
	
	public void OnPointerUp(PointerEventData eventData)
	{
		Debug.Log("pointer up");
		iTween.ScaleTo(this.gameObject, iTween.Hash( "scale", mv_ButtonScale, 
												"time", 0.25f, "easetype", iTween.EaseType.easeOutBack, "islocal", true ));
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		// The offset is absolute, not proportional: a resting scale of 1 becomes 0.8, and a
		// resting scale of 0.5 becomes 0.3.
		Vector3 pressedScale = mv_ButtonScale + new Vector3(-0.2f,-0.2f,-0.2f);
		this.gameObject.GetComponent<RectTransform>().localScale = pressedScale;
	}
}
