using UnityEngine;

// Caches a Chartboost interstitial on start and shows it on request,
// provided a Chartboost object exists in the scene.

public class CBMessages : MonoBehaviour {
	
	void Start () {
		if (FindObjectsOfType(typeof(ChartboostSDK.Chartboost)).Length > 0) {
			ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
		}
	}
	
	public void showInterstitial() {
		// Skips the call when no Chartboost object is in the scene, as Start does.
		if (FindObjectsOfType(typeof(ChartboostSDK.Chartboost)).Length > 0) {
			ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
		}
	}
}
