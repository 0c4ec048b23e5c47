// Registers the code that builds each scene the game loads by name (the scene files are not written).
public static class Scenes
{
	public static void RegisterAll()
	{
		MenuScenes.Register();
		SelectionScenes.Register();
		LevelScenes.Register();
	}
}
