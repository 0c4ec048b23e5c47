using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The driving camera: follows the train smoothly from the view of GlobalVariables.mCameraMode, or
/// holds a static point. Free-hand view turns around the train by the camera slider.
/// </summary>
public class CameraSmoothFollowWithRotation : MonoBehaviour {

	public static CameraSmoothFollowWithRotation Instance;
	// an inspector value: set, the goods stay shown after the train has started (Goods hides them otherwise)
	public bool DisableMesh;
	const float damping = 3f;
	Transform target, staticPoint;
	// where the camera is and what it looks at, in the target's space
	Vector3 eye, look;

	void Awake () {
		Instance = this;
	}

	public void SetTargetForCameraToFollow () {
		target = GamePlayManager.Instance._CurrentTrainObject.transform;
		staticPoint = null;
		look = Vector3.zero;
		switch (GlobalVariables.mCameraMode)
		{
		case e_CAMERA_MODE.DriverView:
			eye = new Vector3(0f, 3f, 4f);
			look = new Vector3(0f, 3f, 20f);
			break;
		case e_CAMERA_MODE.TrainFrontView:
			eye = new Vector3(2f, 3f, 16f);
			break;
		case e_CAMERA_MODE.TrainFullView:
			eye = new Vector3(30f, 12f, 0f);
			break;
		case e_CAMERA_MODE.StationView:
			eye = new Vector3(GamePlayManager.Instance.mb_IsStationLeftSide ? -14f : 14f, 4f, 4f);
			break;
		case e_CAMERA_MODE.CrashView:
			eye = new Vector3(8f, 5f, 14f);
			break;
		case e_CAMERA_MODE.GoodsFallDownView:
			target = GetGoodsData.Instance.transform;
			eye = new Vector3(-10f, 10f, 10f);
			break;
		default:
			eye = new Vector3(0f, 6f, -14f);
			break;
		}
	}

	/// <summary>
	/// Without a point the static camera is the mode's view of the train.
	/// </summary>
	public void SetCameraToStatic (Transform _point, e_CAMERA_MODE _mode) {
		GlobalVariables.mCameraMode = _mode;
		SetTargetForCameraToFollow();
		staticPoint = _point;
	}

	void LateUpdate () {
		Vector3 pos = target.TransformPoint(eye);
		if (staticPoint)
		{
			pos = staticPoint.position;
		}
		else if (GlobalVariables.mCameraMode == e_CAMERA_MODE.FreeHandView)
		{
			pos = target.TransformPoint(Quaternion.Euler(0f, LevelEnabler.mee.Camslider.GetComponent<Slider>().value * 360f, 0f) * eye);
		}
		float t = damping * Time.deltaTime;
		transform.position = Vector3.Lerp(transform.position, pos, t);
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.TransformPoint(look) - transform.position), t);
	}
}
