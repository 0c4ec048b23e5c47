using UnityEngine;

/// <summary>
/// The driving tutorial's panels: children named after the e_INSTRUCTION_STATE each one explains.
/// Only the panel of GlobalVariables.mInsState shows. Break is the driving tutorial's last step:
/// if the timer has not started yet, the step closes after 3 s and the tutorial is over: the timer starts.
/// </summary>
public class InstructionHandler : MonoBehaviour {
	public static InstructionHandler Instance = null;

	void Awake () {
		Instance = this;
	}

	public void ChangeInstructionState()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			GameObject _panel = transform.GetChild(i).gameObject;
			_panel.SetActive(_panel.name == GlobalVariables.mInsState.ToString());
		}
		if (GlobalVariables.mInsState == e_INSTRUCTION_STATE.Break && !GameTimerHandler.Instance.isStartUpdate)
		{
			Invoke("OnTutorialOver", 3f);
		}
	}

	void OnTutorialOver()
	{
		GameTimerHandler.Instance.isStartUpdate = true;
		if (GlobalVariables.mInsState == e_INSTRUCTION_STATE.Break)
		{
			GamePlayManager.Instance.ChangeInstructionState(e_INSTRUCTION_STATE.NoInstruction);
		}
	}
}
