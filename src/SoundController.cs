/*
 * Every sound goes through Play, which reads the stored setting on each call. Each train or crane
 * sound first stops its whole group, so these calls leave at most one sound of a group playing.
 * Level complete and level failed also stop the train sounds.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sounds (AudioSources set in the scene), kept across scenes. Silent while the
/// stored sSoundsString is 1.
/// </summary>
public class SoundController : MonoBehaviour
{
	public static SoundController Instance;
	public AudioSource _ButtonClick, _LevelComplete, _LevelFailed, _TrainCrowd, _TrainFast, _TrainSlow, _TrainIdle, _CraneStart, _CraneIdle;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	bool IsSoundOn()
	{
		return PlayerPrefs.GetInt(GlobalVariables.sSoundsString) != 1;
	}

	public void ChangeSoundState()
	{
		// Writes the opposite of the current state. Turning sound off stops the train and crane
		// sounds, but turning it back on restarts none of them.
		PlayerPrefs.SetInt(GlobalVariables.sSoundsString, IsSoundOn() ? 1 : 0);
		if (!IsSoundOn())
		{
			StopTrain();
			StopCrane();
		}
	}

	void Play(AudioSource _sound)
	{
		if (IsSoundOn())
			_sound.Play();
	}

	void StopTrain()
	{
		_TrainCrowd.Stop();
		_TrainFast.Stop();
		_TrainSlow.Stop();
		_TrainIdle.Stop();
	}

	void StopCrane()
	{
		_CraneStart.Stop();
		_CraneIdle.Stop();
	}

	public void OnButtonClick() { Play(_ButtonClick); }

	public void PlayLevelComplete()
	{
		StopTrain();
		Play(_LevelComplete);
	}

	public void PlayLevelFailed()
	{
		StopTrain();
		Play(_LevelFailed);
	}

	public void playTrainCrowd()
	{
		StopTrain();
		Play(_TrainCrowd);
	}

	public void TrainFastSound()
	{
		StopTrain();
		Play(_TrainFast);
	}

	public void TrainSlowSound()
	{
		StopTrain();
		Play(_TrainSlow);
	}

	public void playTrainidle()
	{
		StopTrain();
		Play(_TrainIdle);
	}

	public void StartCraneSound()
	{
		StopCrane();
		Play(_CraneStart);
	}

	public void StartCraneIdle(bool _play)
	{
		// With false this only stops the crane sounds.
		StopCrane();
		if (_play)
			Play(_CraneIdle);
	}
}
