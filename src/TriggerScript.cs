using UnityEngine;

/// <summary>
/// A trigger on the track: says which it is, as InstructionTriggerScript does for the tutorial.
/// The other fields are read only by the kinds they name.
/// </summary>
public class TriggerScript : MonoBehaviour {
	public eTRIGGER_STATE mTriggerState;
	public int mi_SpeedLimit;
	public eDIRECTION_TO_CHANGE mDirection;
	public e_TRAIN_SIGNAL mSignal;
	public Transform _CameraPoint;
}
