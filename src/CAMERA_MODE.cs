/// <summary>
/// Seven camera views, implicitly numbered from FreeHand at 0 to LevelCompleteView at 6.
/// </summary>
public enum CAMERA_MODE 
{
	FreeHand,
	DriverView,
	StationView,
	GoodsView,
	InitialView,
	CrashView,
	LevelCompleteView
}
