/*
 * Drives the game's ads, mainly through the MoPub Android plugin. Banner calls create, show or
 * hide one bottom-centred MoPub banner. Interstitial loading and showing share one flag,
 * MoPubAndroidManager.INTERSTITIAL_AD_STATE: a request sets it to loading and showing needs it to
 * be ready. Requests, shows and Upsight placements are skipped once the player has removed ads,
 * and placements also wait until the tutorial is complete. Upsight placements go to the
 * UpsightAdmanager found in the scene, and the instance handlers at the end only log events.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using System;
using Assets.Tapjoy_Unity.Plugin;
using ChartboostSDK;



public class AdManager 
{
	public static bool Islaunched = false;
	//Product constants
	public const string PACKAGE_NAME = "com.gs.blockycopter";
    public const string TAPJOY_APP_SECRET_KEY = "YOUR_TAPJOY_APP_SECRET_KEY";
    public const string TAPJOY_APP_ID = "YOUR_TAPJOY_APP_ID";
    public const string FB_LIKE = "https://www.facebook.com"; 
	public const string CB_APPID = "YOUR_CHARTBOOST_APP_ID";
	public const string CB_APPSIGNATURE = "YOUR_CHARTBOOST_APP_SIGNATURE";
	public const string HeyzapSDK_PublisherID = "YOUR_HEYZAP_PUBLISHER_ID";
	public const string AdMob_BannerAd = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
    public const string AdMob_AllInterstitial = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
	public const string MP_BannerAd = "YOUR_MOPUB_BANNER_AD_UNIT_ID";
	public const string MP_AllInterstitial = "YOUR_MOPUB_INTERSTITIAL_AD_UNIT_ID";
	public const string MP_AllInterstitial_Video = "YOUR_MOPUB_VIDEO_INTERSTITIAL_AD_UNIT_ID";
    public const string PH_GAMELAUNCH = "game_launch";
    public const string PH_GAMERESUME = "game_resume";
    public const string PH_LEVELCOMPLETE = "level_complete";
    public const string PH_STOREOPEN = "store_open";
    public const string PH_MAINMENU = "main_menu";

	public const int P_ANDROID = 0;
	public const int P_AMAZON = 1;
	
	/// <summary>
	/// Set to the Android constant, so the platform is fixed when the code is compiled.
	/// </summary>
	public const int PLATFORM = AdManager.P_ANDROID;


	public static bool isRateUsShowing = false;
	/// <summary>
	/// Counts only the interstitial requests actually sent and picks which ad unit each request
	/// uses.
	/// </summary>
	public static int localAdsCount = 0;

    public static bool TAPJOY_INIT = false;
    public static BannerView bannerView = null;
    public static InterstitialAd interstitial = null;
    public static bool isBannerLoaded = false;
    public static bool areAdsInitialized = false;
    public static bool isExitPressed = false;
    public static bool showInterstatialWhenLoaded =false;

	public static void RequestAdmobBanner()
	{
        // The banner is created at the bottom centre using the MoPub banner unit, not an AdMob
        // one.
        MoPubAndroid.createBanner(MP_BannerAd, MoPubAdPlacement.BOTTOM_CENTER);
	}

	public static void ShowAdmobBanner()
	{
        // The plugin's argument means "hide", so passing false shows the banner.
        MoPubAndroid.hideBanner(false);
	}

	public static void HideAdmobBanner()
	{
        MoPubAndroid.hideBanner(true);
	}

	public static void RequestAdMobInterstitial()
	{
        Debug.Log("Mopub: Before Requesting Ads Mopub state is:" + MoPubAndroidManager.INTERSTITIAL_AD_STATE);
        
        if (PlayerPreferenceManager.GetHasRemovedAds() == true)
                return;
		// A new request goes out only when no interstitial is loading or ready, so calling this
		// repeatedly does not stack requests or discard a loaded ad.
		if (MoPubAndroidManager.INTERSTITIAL_AD_STATE != MoPubAndroidManager.INTERSTITIAL_STATES.INTERSTITIAL_LOADING && MoPubAndroidManager.INTERSTITIAL_AD_STATE != MoPubAndroidManager.INTERSTITIAL_STATES.INTERSTITIAL_READY)
		{
			localAdsCount ++;
			// Every third request asks for the video unit. For example, counts 1 and 2 use the
			// plain unit, 3 uses video, 4 and 5 plain, and 6 video.
			if (localAdsCount % 3 == 0)
			{
				MoPubAndroid.requestInterstitalAd(MP_AllInterstitial_Video);
				Debug.Log("Mopub Video Ad Load Request");
			}
			else
			{
				MoPubAndroid.requestInterstitalAd(MP_AllInterstitial);
				Debug.Log("Mopub Simple int Ad Load Request");
			}
			
            // The state is marked as loading straight after the request. Until something else
            // changes it, later calls take the else branch and send nothing.
            MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.INTERSTITIAL_LOADING;
		}
		else
		{
			Debug.Log("Interstitial is already loaded/loading");
		}

	}


	public static void ShowAdmobInterstitial()
	{
		if (PlayerPreferenceManager.GetHasRemovedAds() == true)
			return;

		// Shows only an ad that is already ready. Otherwise it just logs and does not start a new
		// request, so RequestAdMobInterstitial must be called first.
		if(MoPubAndroidManager.INTERSTITIAL_AD_STATE == MoPubAndroidManager.INTERSTITIAL_STATES.INTERSTITIAL_READY)
        {
			MoPubAndroid.showInterstitalAd();

            Debug.Log("Mopub: Show interstital");
        }else{
            Debug.Log("Mopub:Interstitial is not ready");
		}
	}

	public static void cacheChartBoost()
	{
	}

	public static void showChartBoost()
	{
	}

	public static void loadBanner()
	{	
		if (!PlayerPreferenceManager.GetHasRemovedAds())
		{
			try{
			}catch{
			}
		}
	}

	public static void showAdmob()
	{
		if (!PlayerPreferenceManager.GetHasRemovedAds() && PlayerPreferenceManager.GetHasBeenThroughCompleteTutorial()){
			try{
			}catch{
			}
		}
	}

	public static void hideAdmob()
	{
		try{
			Debug.Log("Banner is now Hide");
		}catch{
		}
	}

	public static void ShowPHContent(string tag)
	{
        // Both conditions must hold. A player who has removed ads or has not finished the tutorial
        // sends no placement.
        if (PlayerPreferenceManager.GetHasRemovedAds() == false && PlayerPreferenceManager.GetHasBeenThroughCompleteTutorial())
			upSightAdmanager.SendContentRequest(tag);
	}

	public static void LoadMopubInterstitial()
	{
		
	}

	public static void ShowMopubInterstitial()
	{
		
	}

	public static UpsightAdmanager upSightAdmanager
	{
		// Searches the loaded scenes with FindObjectOfType on every access instead of keeping a
		// reference, and gets null when no UpsightAdmanager exists.
		get { return GameObject.FindObjectOfType<UpsightAdmanager>(); }
	}

	#region Banner callback handlers

	public void HandleAdLoaded(object sender, EventArgs args)
	{
		Debug.Log("HandleAdLoaded event received.");
		// Goes through showAdmob, so the removed-ads and tutorial checks still apply on this path.
		showAdmob();
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log("HandleFailedToReceiveAd event received with message: "
		                    + args.Message);
	}

	public void HandleAdOpened(object sender, EventArgs args)
	{
		Debug.Log("HandleAdOpened event received");
	}

	private void HandleAdClosing(object sender, System.EventArgs args)
	{
		Debug.Log("HandleAdClosing event received");
	}

	public void HandleAdClosed(object sender, EventArgs args)
	{
		Debug.Log("HandleAdClosed event received");
	}

	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		Debug.Log("HandleAdLeftApplication event received");
	}
	#endregion


	#region Interstitial callback handlers

	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialLoaded event received.");
	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log("HandleInterstitialFailedToLoad event received with message: "
		                    + args.Message);
	}

	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialOpened event received");
	}

	private void HandleInterstitialClosing(object sender, System.EventArgs args)
	{
		Debug.Log("HandleInterstitialClosing event received");
	}

	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialClosed event received");
	}

	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialLeftApplication event received");
	}
	#endregion
}
