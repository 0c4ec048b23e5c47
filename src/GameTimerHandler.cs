using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The time left to reach the next station. Counts down during GamePlay once isStartUpdate is set;
/// at 0 the level fails as a time-out.
/// </summary>
public class GameTimerHandler : MonoBehaviour {
	public static GameTimerHandler Instance = null;
	[HideInInspector]
	public bool isStartUpdate;
	public Text _TimerText;
	float mf_TimeLeft;

	void Awake () {
		Instance = this;
	}

	public void UpdateTime(float _seconds)
	{
		mf_TimeLeft = _seconds;
		ShowTime();
	}

	void Update () {
		if (!isStartUpdate || GlobalVariables.mGameState != eGAME_STATE.GamePlay)
		{
			return;
		}
		mf_TimeLeft -= Time.deltaTime;
		if (mf_TimeLeft <= 0f)
		{
			mf_TimeLeft = 0f;
			GlobalVariables.mGameState = eGAME_STATE.LevelFailed;
			GamePlayManager.Instance.OnLevelFailed();
		}
		ShowTime();
	}

	// 125.2 seconds left shows as 02 : 06.
	void ShowTime()
	{
		int _sec = Mathf.CeilToInt(mf_TimeLeft);
		_TimerText.text = (_sec / 60).ToString("00") + " : " + (_sec % 60).ToString("00");
	}
}
