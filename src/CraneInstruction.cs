/*
 * Runs a step-by-step crane tutorial. After a 7-second delay it shows the instruction canvas; once
 * the popup is dismissed, helpCount advances from 1 to 5 as the crane reaches set rotations, arm
 * angles and positions. Each step disables the finished control's BoxCollider and enables the next
 * one. It also moves the hand pointer to the matching Pos field and sets the hint text. The last
 * step makes the drop button interactable.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class CraneInstruction: MonoBehaviour {
	public GameObject Cranins;
	public static CraneInstruction Instance;
	public Canvas Instructions;
	public GameObject BG;
	public GameObject OKbtn;
	public Text text;
	//crane movement controller variables
	public GameObject[] Controls;
	public GameObject HandImg;
	public GameObject CraneObject;
	public GameObject CraneObjectParent;
	Vector3 TempRotation;
	public Button DropBtn;
	public Button reset;
	public Vector3 Pos1,Pos2,Pos3,Pos4,Pos5;
	/// <summary>
	/// 0 means the tutorial hasn't started; Update only reacts to values 1 to 4.
	/// </summary>
	public int helpCount=0;
	void Start () {
		Instance=this;
		Instructions.GetComponent<Canvas>().enabled=false;
		Invoke("EnableHelp", 7f);
		DisableCol ();
		// With Status false and zero delay this hides the hand and BG and stops its tween;
		// helpCount 0 leaves the text unchanged.
		StartCoroutine (EnableHand (false, 0f, Vector3.zero));
		DropBtn.interactable = false;
		reset.interactable = false;
	}
	public void EnableHelp()
	{
		Cranins.SetActive (true);
		Instructions.GetComponent<Canvas>().enabled=true;
		BG.SetActive(true);
	}
	public IEnumerator DisplayhelpPopup(float Delay)
	{
		BG.SetActive(true);
		yield return new WaitForSeconds(Delay);
		BG.SetActive(false);
	}
	void Update () 
	{
		if (helpCount == 1) 
		{
			TempRotation = CraneObject.transform.eulerAngles;
			// eulerAngles.y lies in 0–360, so a right turn of 24° or more passes, while left turns
			// wrap to 180–360 and are excluded.
			if (TempRotation.y >= 24f && TempRotation.y < 180f) 
			{
				Controls [3].GetComponent<BoxCollider> ().enabled = false;
				helpCount = 2;
				StartCoroutine (EnableHand (true, 0.5f, Pos2));
			}
		}
		// An arm angle above 5° counts as the load being picked.
		if (helpCount == 2 && CranePhysics.Instance.Hydrolics.transform.localEulerAngles.x > 5f) 
		{
			StartCoroutine (EnableHand (true, 0.5f, Pos3));
			Controls [0].GetComponent<BoxCollider> ().enabled = true;
			helpCount = 3;
		}
		if (helpCount == 3) 
		{
			TempRotation = CraneObjectParent.transform.position;
			// A world z of 853 or less counts as having moved far enough forward.
			if (TempRotation.z <= 853f) 
			{
				StartCoroutine (EnableHand (true, 1f, Pos4));
				Controls [0].GetComponent<BoxCollider> ().enabled = false;
				Controls [2].GetComponent<BoxCollider> ().enabled = true;
				helpCount = 4;
			}
		}
		if (helpCount == 4) 
		{
			TempRotation = CraneObject.transform.eulerAngles;
			// A left turn of 70° reads as 290 and passes; one of 30° reads as 330 and does not.
			if (TempRotation.y > 180f && TempRotation.y < 299f) 
			{
				StartCoroutine (EnableHand (true, 1f, Pos5));
				Controls [2].GetComponent<BoxCollider> ().enabled = false;
				helpCount = 5;
				DropBtn.interactable = true;
			}
		}

	}
	public IEnumerator EnableHand(bool Status, float secs, Vector3 Newpos)
	{
		yield return new WaitForSeconds(secs);
		HandImg.SetActive (Status);
		BG.SetActive(Status);
		// The text is chosen after the wait, so it reflects the helpCount each caller sets right
		// after starting this coroutine.
		switch (helpCount) 
		{
		case 1:
			text.text="Tap this button to move the crane to the right.";
			break;
		case 2:
			text.text="Good. now use this button to pick the load.";
			break;
		case 3:
			text.text="great job! move forward by using this button.";
			break;
		case 4:
			text.text="turn left to dock the load near the train.";
			break;
		case 5:
			text.text="DROP THE LOAD ON THE CARRIER \nBY USING THIS BUTTON. hAVE A SAFE JOURNEY!";
			break;
		default:
			break;
		}
		if (Status == true) 
		{
			iTween.MoveTo(HandImg, iTween.Hash("position", Newpos, "time", 0.1f, "islocal", true));
		} 
		else 
		{
			iTween.Stop(HandImg);
		}
		
	}
	public void DisableCol()
	{
		for (int i = 0; i < Controls.Length; i++) 
		{
			// Controls without a BoxCollider are skipped here, but the step code assumes indices
			// 0, 2 and 3 have one.
			if(Controls[i].GetComponent<BoxCollider>())
			Controls [i].GetComponent<BoxCollider> ().enabled = false;
		}
	}
	public void ExitPopup()
	{
		BG.SetActive (false);
		OKbtn.SetActive (false);
		Invoke ("ScaleRightBtn", 0f);
	}
	public void ScaleRightBtn()
	{
		if (CranePhysics.Instance) 
		{
			// Rotation checks use the "Machine" child, while the forward check uses the parent's
			// position.
			CraneObject=CranePhysics.Instance.gameObject.transform.FindChild("Machine").gameObject;
			CraneObjectParent=CranePhysics.Instance.gameObject;
		}
		StartCoroutine (EnableHand (true, 0.5f, Pos1));
		Controls [3].GetComponent<BoxCollider> ().enabled = true;
		helpCount = 1;
	}
}
