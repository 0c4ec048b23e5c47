using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the level: the crane phase first, from the initial delay.
/// </summary>
public class LevelEnabler : MonoBehaviour {

	public static LevelEnabler mee;
	// a per-level latch, set by GamePlayManager.OnLevelFailed
	public static bool LFAiled;
	// goods inside the wagon's trigger
	public static bool inTrainBool;
	public GameObject Camslider;
	public Text LevelFailText;
	public Text _SpeedLimitText;

	void Awake () {
		mee = this;
	}

	void Start () {
		LFAiled = false;
		inTrainBool = false;
		GlobalVariables.mGameState = eGAME_STATE.InitialDelay;
		// GamePlayManager reads the level in its own Start, so the crane gameplay starts a moment later.
		Invoke("StartCrane", 0.1f);
	}

	void StartCrane () {
		GamePlayManager.Instance.StartCraneGameplay();
	}
}
