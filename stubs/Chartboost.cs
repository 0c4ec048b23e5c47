// Plain stand-in for the Chartboost ads plug-in (ChartboostSDK.Chartboost, CBLocation): no ads here;
// the calls log what they were asked. The plug-in's enums are src/ChartboostSDK/ENUMS.cs.
using UnityEngine;

namespace ChartboostSDK
{
	public class Chartboost : MonoBehaviour
	{
		public static void cacheInterstitial(CBLocation location) { Debug.Log("Chartboost.cacheInterstitial(" + location + ")"); }
		public static void showInterstitial(CBLocation location) { Debug.Log("Chartboost.showInterstitial(" + location + ")"); }
	}

	public sealed class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");
		readonly string name;

		CBLocation(string name) { this.name = name; }

		public override string ToString() { return name; }
	}
}
