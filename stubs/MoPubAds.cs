// Stand-in for the MoPub ad service, which these machines lack: it logs what it would show.
using System.Collections.Generic;
using UnityEngine;

public enum MoPubAdPosition { TopLeft }

public static class MoPubAds {
	// The ad unit ids are plain names.
	public static string _bannerAdUnitId = "banner";
	public static string _interstitialOnStartId = "interstitialOnStart";
	public static string _interstitialOnGpEndId = "interstitialOnGameplayEnd";
	static HashSet<string> loaded = new HashSet<string> ();

	// The preference that reads 1 once ads are removed.
	public static string _RemoveAdPrefs { get { return GameConstants.remove_Ads_Preference_Tag; } }

	public static void initBanner (string adUnitId, MoPubAdPosition position) {
		Debug.Log ("MoPub: banner " + adUnitId + " at " + position);
	}

	public static void loadAd (string adUnitId) {
		loaded.Add (adUnitId);
		Debug.Log ("MoPub: interstitial " + adUnitId + " loaded");
	}

	// An interstitial is shown only when it was loaded.
	public static void showAd (string adUnitId) {
		Debug.Log ("MoPub: interstitial " + adUnitId + (loaded.Contains (adUnitId) ? " shown" : " not loaded"));
	}
}
