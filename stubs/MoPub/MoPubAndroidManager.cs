// Stand-in for the MoPub ads plugin's state: no interstitial ever loads here, so the state changes
// only when the game or a test sets it, or when a shown ad uses up the ready one.
public class MoPubAndroidManager {

	public enum INTERSTITIAL_STATES { INTERSTITIAL_NONE, INTERSTITIAL_LOADING, INTERSTITIAL_READY }

	public static INTERSTITIAL_STATES INTERSTITIAL_AD_STATE;

	static MoPubAndroidManager ()
	{
		UnityEngine.Engine.Resetting += () => INTERSTITIAL_AD_STATE = INTERSTITIAL_STATES.INTERSTITIAL_NONE;
	}
}
