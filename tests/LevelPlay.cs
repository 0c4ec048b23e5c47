// Test helper: boots the game through its start and brings a level scene to the phase a test needs.
using UnityEngine;
using Xunit;

public static class LevelPlay
{
	// Boots a fresh game: the stand-ins' events and state outlive Host.Reset, and so do the game's statics.
	public static void Boot()
	{
		GoogleIAB.resetForTest();
		Prime31.PlayGameServices.resetForTest();
		Parse.ParseObject.clearStoreForTest();
		FB.logInForTest(false);
		GlobalVariables.i_CurrentTrainSelected = 0;
		GlobalVariables.sSceneToBeLoaded = string.Empty;
		Program.Boot();
	}

	// Boots, picks level n as the level selection does, and returns on the level scene's first frame.
	public static void Start(int n)
	{
		Boot();
		Host.Run(1f);
		GlobalVariables.iCurrentLevel = n;
		LevelSelectionHandler.PlayingTheme = "Game_Level" + n;
		GlobalVariables.sSceneToBeLoaded = LevelSelectionHandler.PlayingTheme;
		Application.LoadLevel("LoadingScene");
		Loads(LevelSelectionHandler.PlayingTheme);
	}

	// Steps until that scene has loaded (at most 10 s).
	public static void Loads(string scene)
	{
		for (int i = 0; i < 600 && Application.loadedLevelName != scene; i++)
			Host.Step();
		Assert.Equal(scene, Application.loadedLevelName);
	}

	// From a level's first frame: waits out the intro flight, turns the crane left until its goods are lowered
	// into the wagon, and returns once driving has begun.
	public static void ToDriving()
	{
		Host.Run(7f);
		Host.Keys.Add(KeyCode.LeftArrow);
		for (int i = 0; i < 120 && GlobalVariables.mGameState != eGAME_STATE.GamePlay; i++)
			Host.Step();
		Host.Keys.Remove(KeyCode.LeftArrow);
	}

	// A command typed into the start.
	public static void Do(string line)
	{
		Program.Command(line.Split(' '));
	}

	// Both: level n, driving.
	public static void Drive(int n)
	{
		Start(n);
		ToDriving();
	}
}
