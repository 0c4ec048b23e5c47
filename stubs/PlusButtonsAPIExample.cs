// Plain stand-in for the Google+ plug-in's sample class PlusButtonsAPIExample: no buttons here; the
// calls log what they were asked; mee is the instance once one wakes.
using UnityEngine;

public class PlusButtonsAPIExample : MonoBehaviour
{
	public static PlusButtonsAPIExample mee;

	void Awake() { mee = this; }

	public void CreatePlusButtons() { Debug.Log("PlusButtonsAPIExample.CreatePlusButtons"); }
	public void HideButtons() { Debug.Log("PlusButtonsAPIExample.HideButtons"); }
}
