/*
 * Attaches an e_INSTRUCTION_TRIGGER value, initially NoTrigger, to a GameObject.
 */
using UnityEngine;

public class InstructionTriggerScript : MonoBehaviour {
	public e_INSTRUCTION_TRIGGER mTriggerState = e_INSTRUCTION_TRIGGER.NoTrigger;
}
