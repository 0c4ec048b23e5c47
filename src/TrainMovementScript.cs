using UnityEngine;

/// <summary>
/// The player's train. Its speed follows the throttle (GamePlayManager.f_DiffInSpeed, 0..1 of
/// mf_MaxSpeed km/h) by mf_Acceleration km/h a second, falls to 0 while mb_IsBreak, and moves the
/// train along its forward axis. The triggers it meets tell GamePlayManager what the track holds.
/// </summary>
public class TrainMovementScript : MonoBehaviour {
	public static TrainMovementScript Instance = null;
	[HideInInspector]
	public float m_fTrainSpeed;
	public int m_iSpeedLimiterValue;
	const float mf_MaxSpeed = 100f;
	const float mf_Acceleration = 20f;
	public GameObject _Lights;
	public GameObject[] _LeftSideDoorPoints;
	public GameObject[] _RightSideDoorPoints;
	float mf_Speed;
	bool mb_InStation;

	// The instruction each e_INSTRUCTION_TRIGGER shows, in the enum's order.
	static readonly e_INSTRUCTION_STATE[] mInstructionOfTrigger = { e_INSTRUCTION_STATE.SpeedLimit, e_INSTRUCTION_STATE.ChangeDirection_Left,
		e_INSTRUCTION_STATE.ChangeDirection_Right, e_INSTRUCTION_STATE.Horn, e_INSTRUCTION_STATE.Break, e_INSTRUCTION_STATE.Signals,
		e_INSTRUCTION_STATE.Lift, e_INSTRUCTION_STATE.Drop };

	void Awake () {
		Instance = this;
	}

	public void SetLights(bool isOn)
	{
		_Lights.SetActive(isOn);
	}

	void Update () {
		GamePlayManager gm = GamePlayManager.Instance;
		mf_Speed = Mathf.MoveTowards(mf_Speed, gm.mb_IsBreak ? 0f : gm.f_DiffInSpeed * mf_MaxSpeed, mf_Acceleration * Time.deltaTime);
		m_fTrainSpeed = Mathf.Round(mf_Speed);
		transform.Translate(Vector3.forward * mf_Speed / 3.6f * Time.deltaTime);
		// A stop counts once per entry into a station's trigger.
		if (mb_InStation && mf_Speed <= 0f && GlobalVariables.mGameState == eGAME_STATE.GamePlay)
		{
			mb_InStation = false;
			gm.OnStationStop();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		GamePlayManager gm = GamePlayManager.Instance;
		InstructionTriggerScript ins = other.GetComponent<InstructionTriggerScript>();
		if (ins && ins.mTriggerState != e_INSTRUCTION_TRIGGER.NoTrigger && GlobalVariables.mGameState == eGAME_STATE.GamePlay)
		{
			gm.SetInstructionVisibleOnTrigger(mInstructionOfTrigger[(int)ins.mTriggerState]);
		}
		// A thrown switch puts the train on the line of its other track.
		TrackChangeHandler _switch = other.GetComponent<TrackChangeHandler>();
		if (_switch && _switch.mb_IsChanged)
		{
			Transform t = _switch._ChangedTrack.transform;
			transform.position = t.position + t.forward * Vector3.Dot(transform.position - t.position, t.forward);
			transform.rotation = t.rotation;
		}
		TriggerScript tr = other.GetComponent<TriggerScript>();
		if (!tr)
		{
			return;
		}
		switch (tr.mTriggerState)
		{
			case eTRIGGER_STATE.SpeedLimiter:
				m_iSpeedLimiterValue = tr.mi_SpeedLimit;
				gm.SetSpeedLimit(tr.mi_SpeedLimit);
				break;
			case eTRIGGER_STATE.Horn:
				gm.OnResetHornBool(true);
				break;
			case eTRIGGER_STATE.HornGateClose:
				gm.OnResetHornBool(false);
				break;
			case eTRIGGER_STATE.DirectionChangeEnable:
				gm.ResetDirectionChangeValue(tr.mDirection);
				break;
			case eTRIGGER_STATE.DirectionChangeDisable:
				gm.ResetDirectionChangeValue(eDIRECTION_TO_CHANGE.None);
				break;
			case eTRIGGER_STATE.StationStop:
				mb_InStation = true;
				break;
			case eTRIGGER_STATE.TrainSignalAlert:
				if (tr.mSignal == e_TRAIN_SIGNAL.Red)
				{
					gm.OnSignalBroke();
				}
				break;
			case eTRIGGER_STATE.LeftTrainStationTrigger:
				gm.mb_IsStationLeftSide = true;
				break;
			case eTRIGGER_STATE.RightTrainStationTrigger:
				gm.mb_IsStationLeftSide = false;
				break;
			case eTRIGGER_STATE.StaticCameraEntry:
				gm.OnStaticCameraEntry(tr._CameraPoint);
				break;
			case eTRIGGER_STATE.StaticCameraExit:
				gm.OnStaticCameraExit();
				break;
		}
	}

	void OnTriggerExit(Collider other)
	{
		TriggerScript tr = other.GetComponent<TriggerScript>();
		if (tr && tr.mTriggerState == eTRIGGER_STATE.StationStop)
		{
			mb_InStation = false;
		}
	}

	// Obstacles (a station's road blocker) are tagged "Obstacle".
	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.tag == "Obstacle")
		{
			GamePlayManager.Instance.mb_isCrashed = true;
			GlobalVariables.mGameState = eGAME_STATE.LevelFailed;
			GamePlayManager.Instance.OnLevelFailed();
		}
	}
}
