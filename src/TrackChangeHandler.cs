using UnityEngine;

/// <summary>
/// A track switch. OnChangeTrackClick throws it (or throws it back): the other track shows, and a
/// train that reaches the switch's trigger while it is thrown takes that track.
/// </summary>
public class TrackChangeHandler : MonoBehaviour {
	public GameObject _StraightTrack;
	public GameObject _ChangedTrack;
	[HideInInspector]
	public bool mb_IsChanged;

	public void OnChangeTrackClick()
	{
		mb_IsChanged = !mb_IsChanged;
		_StraightTrack.SetActive(!mb_IsChanged);
		_ChangedTrack.SetActive(mb_IsChanged);
	}
}
