namespace NativeDialogModes
{
	/*
	 * This provides a selection of the Facebook dialog used for sharing.
	 * 
	 * There are two options:
	 * 
	 *  1. WEBVIEW_DIALOG_MODE which uses a WebView control
	 *  2. FAST_APP_SWITCH_SHARE_DIALOG which uses a fast app switch to the existing facebook application (if 
	 *      installed on the phone) to give a native dialog to the user to share.
		*/

	public enum eModes {
		/// <summary>
		/// Without explicit values these are 0 and 1, and the webview dialog is the default.
		/// </summary>
		WEBVIEW_DIALOG_MODE,
		FAST_APP_SWITCH_SHARE_DIALOG,
	};
}
