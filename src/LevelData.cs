using UnityEngine;

/// <summary>
/// The level's values, set in each level scene on the object named "LevelData".
/// </summary>
public class LevelData : MonoBehaviour {

	public static LevelData Instance;
	public int mi_Level;
	// one time limit per station
	public float[] mf_TimeInSec;
	public int mi_XPRequired1, mi_XPRequired2, mi_XPRequired3;
	public int mi_NoOfStops;
	public int mi_CoinReward1, mi_CoinReward2, mi_CoinReward3;
	// goods in the train now, and goods to load before the train starts
	public int NumberOfGoods;
	public int TotalTarget;

	void Awake () {
		Instance = this;
	}
}
