/*
 * Holds session-wide static settings and progress values, with no methods. Fields without
 * initialisers start at 0, false or null, and all values live only in memory while the app runs.
 */
using UnityEngine;

public static class StaticVariables {
	
	public static int _levelNumber;
	public static int _camNumber=0;
	
	public static bool forMobile = false;
	public static bool killWithOneBullet=false;
	public static int _selectedGunNumber=0;
	public static string _unlockedGuns;
	
	
	public static int _unlockedLevels3=0;
	public static int _scoreVal=0;
	
	public static int _unlockedLevels1;
	public static int _unlockedLevels2;
	
	public static bool soundOff = false;
	public static bool dayMode;
	public static bool tilting = false;
	
	public static string ThemeName;
	
	public static string levelFailDetails;
	
	public static string _dis;
	public static string _wind;
	
	
}
