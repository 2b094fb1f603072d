// Stand-in for the AdColony plug-in: a requested ad is announced on the next frame
// (OnRequestInterstitial); ShowAd prints it, raises OnOpened, and for a zone requested with
// ShowPostPopup (a rewarded video) raises OnRewardGranted.
using System;
using UnityEngine;

namespace AdColony
{
	public enum AdOrientationType { AdColonyOrientationAll }

	public class AppOptions
	{
		public string UserId;
		public AdOrientationType AdOrientation;
	}

	public class AdOptions
	{
		public bool ShowPrePopup;
		public bool ShowPostPopup;
	}

	public class InterstitialAd
	{
		public string ZoneId { get; internal set; }
		internal bool rewarded;
	}

	public static class Ads
	{
		public static event Action<InterstitialAd> OnRequestInterstitial;
		public static event Action<InterstitialAd> OnOpened;
		public static event Action<string, bool, string, int> OnRewardGranted;

		public static void Configure(string appId, AppOptions appOptions, params string[] zoneIds) { }

		public static void RequestInterstitialAd(string zoneId, AdOptions adOptions)
		{
			InterstitialAd ad = new InterstitialAd { ZoneId = zoneId, rewarded = adOptions != null && adOptions.ShowPostPopup };
			EngineLoop.Post(() => OnRequestInterstitial?.Invoke(ad));
		}

		public static void ShowAd(InterstitialAd ad)
		{
			EngineLoop.output("[adcolony] video ad " + ad.ZoneId + (ad.rewarded ? " (rewarded)" : ""));
			OnOpened?.Invoke(ad);
			if (ad.rewarded) OnRewardGranted?.Invoke(ad.ZoneId, true, "Gem", 1);
		}

		internal static void ResetState()
		{
			OnRequestInterstitial = null;
			OnOpened = null;
			OnRewardGranted = null;
		}
	}
}
