using UnityEngine;

/// <summary>
/// The people waiting at one station, on each side of the track.
/// </summary>
[System.Serializable]
public class StationCharacters {
	public GameObject[] _characterInStationLeftSide;
	public GameObject[] _characterInStationRightSide;
}
