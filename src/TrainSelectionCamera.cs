using UnityEngine;

/// <summary>
/// The train selection camera: circles the turntable while TrainSelectionHandler allows it, and
/// fades the screen out before a scene change.
/// </summary>
public class TrainSelectionCamera : MonoBehaviour
{
	public GameObject _Fade;
	const float f_RotationSpeed = 10;

	void Update()
	{
		if (TrainSelectionHandler.Instance.mb_IsCameraRotationEnable)
			transform.RotateAround(TrainSelectionHandler.Instance._centerPos.position, Vector3.up, f_RotationSpeed * Time.deltaTime);
	}

	public void FadeToLoading()
	{
		_Fade.SetActive(true);
		iTween.FadeFrom(_Fade, iTween.Hash("alpha", 0f, "time", 0.5f));
	}

	public void ChangeTrainCamera(Transform _pos, Transform _target)
	{
		transform.position = _pos.position;
		transform.LookAt(_target);
	}
}
