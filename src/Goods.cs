/*
 * Hides this object's mesh once the train starts and, when the shared reset flag is raised,
 * triggers the game manager's retry through the first instance to notice it.
 */
using UnityEngine;

public class Goods : MonoBehaviour {

	public static bool PosRest=false;
	[HideInInspector]
	public bool Resetdone=false;
	Vector3 OrginalPos;
	Quaternion OriginalRot;

	// Use this for initialization
	void Start () {
		OrginalPos=transform.position;
		OriginalRot=transform.rotation;

	}
	public void ResetPostion()
	{
		Resetdone=true;
		PosRest=false;
		GamePlayManager.Instance.OnRetryClick();
		
	}
	void changestate()
	{
		Resetdone=false;
		PosRest=false;
	}

	// Update is called once per frame
	void Update () {
	
		if((CheckGoodsFall.Instance.isTrainStart) && (!CameraSmoothFollowWithRotation.Instance.DisableMesh))
		{
									GetComponent<MeshRenderer>().enabled=false ;


		}
		// Resetdone stops this instance from triggering the retry again until changestate clears
		// it.
		if(PosRest&&!Resetdone)
		{

			ResetPostion();
		}
	}
}
