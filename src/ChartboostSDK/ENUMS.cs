namespace ChartboostSDK
{
	/// <summary>
	/// Defines Chartboost Level Type for custom analytics related to game level.
	/// </summary>
	public enum CBLevelType
	{
		/// <summary>
		/// Numbering starts at 1, so the later members follow as 2 to 5 and no member has the value
		/// 0.
		/// </summary>
		HIGHEST_LEVEL_REACHED = 1,
		CURRENT_AREA,
		CHARACTER_LEVEL,
		OTHER_SEQUENTIAL,
		OTHER_NONSEQUENTIAL
	}

	/// <summary>
	/// Defines the status bar behavior in the Chartboost WebView (interstitial and rewarded video) in iOS.
	/// </summary>
	public enum CBStatusBarBehavior
	{
		Ignore,			// Ignore the status bar
		RespectButtons, // Respect the status bar for the close and other buttons in the WebView but not for the WebView in general
		Respect			// Respect the status bar for the close and other buttons in the WebView in addition to the WebView itself
	}
	public enum CBClickError {
		/// <summary>
		/// The values are fixed explicitly, so they stay the same even if members are reordered.
		/// </summary>
		UriInvalid = 0, // Attempting to open an unrecognized URI due to invalid parsing or format
		UriUnrecognized = 1, // Attempting to open an unrecognized URI scheme that was not defined to be open in app
		AgeGateFailure = 2, // User has failed age gate, no URI was open
		Internal = 3, // Internal error 
	}
}
