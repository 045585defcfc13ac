// Stand-in for the MoPub ads plugin: records each call; no ad is ever loaded or shown.
using System.Collections.Generic;
using UnityEngine;

public static class MoPubAndroid {

	// Calls made, one line each, e.g. "requestInterstitalAd <ad unit>".
	public static List<string> Calls = new List<string> ();

	static MoPubAndroid ()
	{
		Engine.Resetting += Calls.Clear;
	}

	public static void createBanner (string adUnitId, MoPubAdPlacement position)
	{
		Calls.Add ("createBanner " + adUnitId + " " + position);
	}

	public static void hideBanner (bool shouldHide)
	{
		Calls.Add ("hideBanner " + shouldHide);
	}

	public static void requestInterstitalAd (string adUnitId)
	{
		Calls.Add ("requestInterstitalAd " + adUnitId);
	}

	public static void showInterstitalAd ()
	{
		Calls.Add ("showInterstitalAd");
		if (MoPubAndroidManager.INTERSTITIAL_AD_STATE == MoPubAndroidManager.INTERSTITIAL_STATES.INTERSTITIAL_READY)
			MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.INTERSTITIAL_NONE;
	}
}
