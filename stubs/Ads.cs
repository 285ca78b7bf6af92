// Stand-ins for the two ad SDKs (Chartboost and AdController): each request is logged, no ad is shown.
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation ();
		public override string ToString () => "Default";
	}

	public static class Chartboost
	{
		public static void cacheInterstitial (CBLocation location) => Debug.Log ("Chartboost: cache interstitial at " + location);
		public static void showInterstitial (CBLocation location) => Debug.Log ("Chartboost: show interstitial at " + location);
		public static void cacheMoreApps (CBLocation location) => Debug.Log ("Chartboost: cache more apps at " + location);
		public static void showMoreApps (CBLocation location) => Debug.Log ("Chartboost: show more apps at " + location);
	}
}

public static class AdController
{
	public const int TYPE_DISPLAY = 1;
	public static void initAdWithSectionId (string sectionId, int type) => Debug.Log ("AdController: init " + sectionId + " type " + type);
	public static void loadAd () => Debug.Log ("AdController: load ad");
}
