// Stand-in for Prime31's AdMob plug-in: banners and interstitials print what they would show;
// no interstitial is ever ready.
using UnityEngine;

namespace Prime31
{
	public enum AdMobAndroidAd { smartBanner }
	public enum AdMobAdPlacement { BottomCenter }

	public static class AdMobAndroid
	{
		public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement) =>
			EngineLoop.output($"[admob] banner {adUnitId} {placement}");
		public static void destroyBanner() => EngineLoop.output("[admob] banner removed");
		public static void requestInterstitial(string adUnitId) => EngineLoop.output("[admob] interstitial requested " + adUnitId);
		public static bool isInterstitialReady() => false;
		public static void displayInterstitial() => EngineLoop.output("[admob] interstitial shown");
	}
}
