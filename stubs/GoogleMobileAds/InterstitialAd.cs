// Stand-in for the Google Mobile Ads plugin's interstitial: the game only keeps a field of this type.
namespace GoogleMobileAds.Api {

	public class InterstitialAd {
	}
}
