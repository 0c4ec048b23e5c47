/*
 * Fails the level when goods hit this collider after the train starts, switching to the fall
 * camera and calling OnLevelFailed one second later.
 */
using UnityEngine;
using System.Collections;

public class CheckGoodsFall : MonoBehaviour {
	public static CheckGoodsFall Instance;
	[HideInInspector]public bool isTrainStart;
	// Use this for initialization
	void Start () {
		Instance = this;	
	}
	
	void OnCollisionEnter(Collision Col)
	{
		if(Col.gameObject.name.Contains("Goods"))
		{
			if(Col.gameObject.name == "Goods_Item1")
			{
				GetGoodsData.CheckCount--;
				// After the rename the object no longer equals "Goods_Item1", so it lowers
				// CheckCount only once, but the new name still contains "Goods".
				Col.gameObject.name = "GoodsFalled";
				Debug.Log("-----------");
			}
			if(LevelEnabler.LFAiled)
			{
				return;
			}
			if(isTrainStart)
			{
				Debug.Log("Droped"+Col.gameObject.name);
				// Cleared first so that later hits cannot start a second failure coroutine.
				isTrainStart = false;
				StartCoroutine(GoodsLevelfail());
			}
		}
	}
	
	public IEnumerator GoodsLevelfail()
	{
		GlobalVariables.mCameraMode = e_CAMERA_MODE.GoodsFallDownView;
		CameraSmoothFollowWithRotation.Instance.SetTargetForCameraToFollow();
		GlobalVariables.mGameState = eGAME_STATE.LevelFailed;
		GamePlayManager.Instance.mb_isGoodsFall = true;
		yield return new WaitForSeconds(1.0f);
		GamePlayManager.Instance.OnLevelFailed();		
	}
}
