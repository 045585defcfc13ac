/*
 * Options screen handlers: Start copies the saved music, sound and notification settings into the
 * button labels, and each toggle handler flips a saved setting and relabels its button from the
 * state the toggle returns. Music also plays or pauses the audio on the object tagged BGMusic. The
 * other handlers log and open achievements or leaderboards, start ad removal or a purchase
 * restore, log out of the social account, grant a one-time like reward, or wipe saved preferences.
 */
using UnityEngine;

public class OptionsCallbackManager : MonoBehaviour
{
	public UIManager _UIManager;
	public GameObject FB_Button_logout;
	public TextMesh SoundButtonText, MusicButtonText, NotificationButtonText;
	
	void  Start ()
	{
		if (PlayerPreferenceManager.IsMusicOn ()) {
			MusicButtonText.text = "MUSIC / ON";
			// Start also applies the music setting to the background audio, so a saved off state
			// pauses it when this screen loads.
			GameObject.FindGameObjectWithTag ("BGMusic").audio.Play ();
		} else {
			MusicButtonText.text = "MUSIC / OFF";
			GameObject.FindGameObjectWithTag ("BGMusic").audio.Pause ();
		}
		if (PlayerPreferenceManager.IsSoundOn ()) {
			SoundButtonText.text = "SOUND / ON";
		} else {
			SoundButtonText.text = "SOUND / OFF";
		}
		if (PlayerPreferenceManager.IsNotificationOn ()) {
			NotificationButtonText.text = "NOTIFICATION / ON";
		} else {
			NotificationButtonText.text = "NOTIFICATION / OFF";
		}
	}
	
	public void OptionSoundToggled ()
	{
		// The label follows the value the toggle returns instead of reading the preference again.
		Constant.BOOL_STATE result = PlayerPreferenceManager.ToggleSound ();
		
		if (result == Constant.BOOL_STATE.ON) {
			SoundButtonText.text = "SOUND / ON";
		} else {
			SoundButtonText.text = "SOUND / OFF";
		}
	}	

	public void OptionMusicToggled ()
	{
		Constant.BOOL_STATE result = PlayerPreferenceManager.ToggleMusic ();
		
		if (result == Constant.BOOL_STATE.ON) {
			MusicButtonText.text = "MUSIC / ON";
			GameObject.FindGameObjectWithTag ("BGMusic").audio.Play ();
		} else {
			MusicButtonText.text = "MUSIC / OFF";
			GameObject.FindGameObjectWithTag ("BGMusic").audio.Pause ();
		}
	}	
	
	public void OptionNotificationToggled ()
	{
		Constant.BOOL_STATE result = PlayerPreferenceManager.ToggleNotification ();
		
		if (result == Constant.BOOL_STATE.ON) {
			NotificationButtonText.text = "NOTIFICATION / ON";
		} else {
			NotificationButtonText.text = "NOTIFICATION / OFF";
		}
	}
	
	public void OptionAchievements ()
	{
		GAEventLogger.AppendAndLogEvent (ref GAEventLogger.MainGameFlow, "Achievements");
		PlayServicesManager.ShowAchievement ();
	}

	public void OptionLeaderboard ()
	{
		GAEventLogger.AppendAndLogEvent (ref GAEventLogger.MainGameFlow, "Leaderboard");
		PlayServicesManager.ShowLeaderboard ();
	}

	public void LOGOUTFACEBOOK()
	{
		FacebookManager.Instance.Logout ();
		// After logout the logout button is hidden, and the login button is re-enabled and its
		// panel closed.
		FB_Button_logout.SetActive (false);
		FindObjectOfType<FacebookButtonScript>().enableLoginButton ();
		FindObjectOfType<FacebookButtonScript>().closeFBPanel();
	}

	public void FACEBOOKLIKE()
	{
		// The cash reward is granted only once, guarded by the saved liked flag, but the page
		// opens on every press.
		if (PreferenceManager.GetHasLikedFB () == false) {
			PreferenceManager.addCash (Constant.FB_LIKE_CASH_REWARD);
			PreferenceManager.SetHasLikedFB ();
		}
		Application.OpenURL ("https://www.facebook.com/exampledeveloper?fref=ts");
	}

	public void OptionFacebookLiked ()
	{
       
	}
	
	public void OptionRemoveAds () {
		InAppHandler.Purchase_AdRemoval();
	}
	
	public void OptionRestorePurchases () {
		GAEventLogger.AppendAndLogEvent (ref GAEventLogger.MainGameFlow, "RestorePurchases");
		InAppHandler.RestorePurchases();
	}
	
	public void ClearPrefs () {
		// Deletes every key in Unity's PlayerPrefs store, not only the options shown on this
		// screen.
		PlayerPrefs.DeleteAll();
	}
}
