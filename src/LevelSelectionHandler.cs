using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level-picking screen. Levels up to the stored sTotalUnlockedLevels (at least 1) can be
/// played; each is loaded through the loading page.
/// </summary>
public class LevelSelectionHandler : MonoBehaviour
{
	// the scene of the level being played, e.g. "Game_Level3"; GamePlayManager reloads it on retry
	public static string PlayingTheme;
	public Button[] _LevelButtons;

	void Awake()
	{
		GlobalVariables.mCurrentScene = eCURRENT_SCENE.LevelSelection;
	}

	void Start()
	{
		for (int i = 0; i < _LevelButtons.Length; i++)
		{
			_LevelButtons[i].interactable = i < UnlockedLevels();
		}
	}

	int UnlockedLevels()
	{
		return Mathf.Max(1, PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels));
	}

	// "Level1".."Level15" and "Back", as the buttons are mapped
	public void OnButtonClick(string _btnName)
	{
		if (_btnName == "Back" || _btnName == "UnityBackButton")
		{
			SoundController.Instance.OnButtonClick();
			GlobalVariables.sSceneToBeLoaded = "TrainSelection";
			Application.LoadLevel("LoadingScene");
		}
		else if (_btnName.StartsWith("Level"))
		{
			int level = int.Parse(_btnName.Substring(5));
			// a locked level is not played
			if (level > UnlockedLevels())
				return;
			SoundController.Instance.OnButtonClick();
			GlobalVariables.iCurrentLevel = level;
			PlayingTheme = "Game_Level" + level;
			GlobalVariables.sSceneToBeLoaded = PlayingTheme;
			Application.LoadLevel("LoadingScene");
		}
	}
}
