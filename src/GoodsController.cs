using UnityEngine;

/// <summary>
/// Counts the goods in the train (GetGoodsData); once all of the level's goods are in, the train starts.
/// </summary>
public class GoodsController : MonoBehaviour {

	public static GoodsController Instance;
	public int GoodsCount;

	void Awake () {
		Instance = this;
	}

	void Update () {
		if (GoodsCount >= LevelData.Instance.TotalTarget)
		{
			CheckGoodsFall.Instance.isTrainStart = true;
			GameObject.Find("CraneControls").GetComponent<Canvas>().enabled = false;
			GameObject.Find("CraneControlsCam").GetComponent<Camera>().enabled = false;
			SoundController.Instance.StartCraneIdle(false);
			CameraSmoothFollowWithRotation.Instance.GetComponent<CraneCameraControl>().enabled = false;
			CameraSmoothFollowWithRotation.Instance.enabled = true;
			GlobalVariables.mCameraMode = e_CAMERA_MODE.FreeHandView;
			CameraSmoothFollowWithRotation.Instance.SetTargetForCameraToFollow();
			GamePlayManager.Instance.StartGamePlayAfterInitialCameraPos();
			enabled = false;
		}
	}
}
