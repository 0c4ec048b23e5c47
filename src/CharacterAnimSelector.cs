using UnityEngine;

/// <summary>
/// A station character's animation state: the flags say what it plays, _changeState that they
/// were changed.
/// </summary>
public class CharacterAnimSelector : MonoBehaviour {
	public bool walk;
	public bool NormalWalk;
	public bool _changeState;

	public void SetAllStateFalse()
	{
		walk = false;
		NormalWalk = false;
		_changeState = false;
	}
}
