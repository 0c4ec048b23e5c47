/// <summary>
/// PlayerPrefs keys GameConfigs2015 sets up on the first start.
/// </summary>
public static class GameEnums
{
	public const string Distance = "Distance";
	public const string Coins = "Coins";
	public const string Keys = "Keys";
	public const string missionsUnlocked = "missionsUnlocked";
}
