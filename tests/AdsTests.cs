/*
 * Checks the game's ad flow through the recording plugin stubs: MoPubAndroid.Calls and
 * Upsight.Calls hold the plugin calls made, and the tests write
 * MoPubAndroidManager.INTERSTITIAL_AD_STATE themselves, acting as the plugin when an interstitial
 * moves from loading to ready. Interstitial requests and shows are expected to depend on that
 * state and on the removed-ads flag, and Upsight placements also on the complete-tutorial flag.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using S = MoPubAndroidManager.INTERSTITIAL_STATES;

public class AdsTests : GameTest
{
	const string Simple = "requestInterstitalAd " + AdManager.MP_AllInterstitial;
	const string Video = "requestInterstitalAd " + AdManager.MP_AllInterstitial_Video;

	static S State { get { return MoPubAndroidManager.INTERSTITIAL_AD_STATE; } set { MoPubAndroidManager.INTERSTITIAL_AD_STATE = value; } }
	static int Shows () { return MoPubAndroid.Calls.Count (c => c == "showInterstitalAd"); }
	/// <summary>
	/// Counts placement requests only, leaving out the init and requestAppOpen lines that
	/// Upsight.Calls also holds.
	/// </summary>
	static int Placements () { return Upsight.Calls.Count (c => c.StartsWith ("sendContentRequest")); }

	[Fact]
	public void LaunchInterstitialShowsOnceLoadedAndUpsightPlacesLaunchContent ()
	{
		PlayerPreferenceManager.SetIsFirstLaunch (false);
		PlayerPreferenceManager.SetHasBeenThroughCompleteTutorial (true);
		Make<GameState> ("GameState");
		Make<UpsightAdmanager> ("Upsight");
		Make<SplashScript> ("Splash");
		// After one step, the splash is expected to have asked for an interstitial and sent only
		// the game_launch placement.
		Engine.Step ();
		Assert.Equal (S.INTERSTITIAL_LOADING, State);
		Assert.Equal (new[] { "sendContentRequest game_launch" }, Upsight.Calls.Where (c => c.StartsWith ("sendContentRequest")));
		// Setting READY acts as the plugin reporting a loaded ad. Leaving the pause screen for the
		// levels should then show the ad once and reset the state to NONE.
		State = S.INTERSTITIAL_READY;
		Make<PauseCallbacks> ("Pause").OnGotoLevels ();
		Assert.Equal (1, Shows ());
		Assert.Equal (S.INTERSTITIAL_NONE, State);
		AdManager.RequestAdmobBanner ();
		AdManager.ShowAdmobBanner ();
		AdManager.HideAdmobBanner ();
		// Skip(2) passes over the two interstitial calls made earlier. The banner calls remain:
		// create at bottom centre, then hideBanner False when shown and True when hidden.
		Assert.Equal (new[] { "createBanner " + AdManager.MP_BannerAd + " BOTTOM_CENTER", "hideBanner False", "hideBanner True" }, MoPubAndroid.Calls.Skip (2));
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void EveryThirdInterstitialIsAVideoAndNoneIsAskedWhileOneLoadsOrIsReady ()
	{
		// Each round starts from NONE. The first request should record one call and set LOADING,
		// and the requests made during LOADING and READY record nothing. Six rounds therefore give
		// six requests, with the third and sixth for video.
		for (int i = 0; i < 6; i++) {
			AdManager.RequestAdMobInterstitial ();
			Assert.Equal (S.INTERSTITIAL_LOADING, State);
			AdManager.RequestAdMobInterstitial ();
			State = S.INTERSTITIAL_READY;
			AdManager.RequestAdMobInterstitial ();
			State = S.INTERSTITIAL_NONE;
		}
		Assert.Equal (new[] { Simple, Simple, Video, Simple, Simple, Video }, MoPubAndroid.Calls);
	}

	[Fact]
	public void InterstitialShowsOnlyWhenReadyAndNeverOnceAdsAreRemoved ()
	{
		// Shows from NONE and LOADING record nothing. Once ads are removed, neither a ready ad nor
		// a fresh request reaches the plugin, so the single recorded call is the show made at
		// READY.
		AdManager.ShowAdmobInterstitial ();
		State = S.INTERSTITIAL_LOADING;
		AdManager.ShowAdmobInterstitial ();
		Assert.Equal (0, Shows ());
		State = S.INTERSTITIAL_READY;
		AdManager.ShowAdmobInterstitial ();
		Assert.Equal (1, Shows ());
		PlayerPreferenceManager.SetHasRemovedAds (true);
		State = S.INTERSTITIAL_READY;
		AdManager.ShowAdmobInterstitial ();
		State = S.INTERSTITIAL_NONE;
		AdManager.RequestAdMobInterstitial ();
		Assert.Equal (new[] { "showInterstitalAd" }, MoPubAndroid.Calls);
	}

	[Fact]
	public void UpsightPlacementsOnlyAfterTheCompleteTutorialAndWhileAdsAreOn ()
	{
		Make<UpsightAdmanager> ("Upsight");
		Engine.Step ();
		PlayerPreferenceManager.SetHasBeenThroughGamePlayTutorial (true);
		PlayerPreferenceManager.SetHasBeenThroughWorkshopTutorial (true);
		// Finishing the gameplay and workshop tutorials is not enough; no placement is expected
		// until the complete tutorial is marked.
		AdManager.ShowPHContent (AdManager.PH_STOREOPEN);
		Assert.Equal (0, Placements ());
		PlayerPreferenceManager.SetHasBeenThroughCompleteTutorial (true);
		AdManager.ShowPHContent (AdManager.PH_STOREOPEN);
		Assert.Equal (1, Placements ());
		// With ads removed, the level-complete placement should not be sent, so store_open is the
		// only placement after the two setup calls.
		PlayerPreferenceManager.SetHasRemovedAds (true);
		AdManager.ShowPHContent (AdManager.PH_LEVELCOMPLETE);
		Assert.Equal (new[] { "sendContentRequest store_open" }, Upsight.Calls.Skip (2));
	}
}
