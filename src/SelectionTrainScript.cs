using UnityEngine;

/// <summary>
/// A train on the selection turntable: where the camera looks at it from, and where it stood.
/// </summary>
public class SelectionTrainScript : MonoBehaviour
{
	public Transform TrainFrontViewCameraPos, TrainEngineTarget;
	// the turntable's angle that faces this train
	public float mf_AngleForTrain;
	public Vector3 _startPos;

	void Awake()
	{
		_startPos = transform.position;
	}

	public void setParent(Transform _parent)
	{
		transform.parent = _parent;
	}

	public void ResetToOriginalPos()
	{
		transform.position = _startPos;
	}
}
