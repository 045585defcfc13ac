/*
 * Tests the options screen through OptionsCallbackManager: the sound, music and notification
 * toggles, the store and social buttons, and clearing saved data. Menu builds a UIManager by
 * reflection, making a hidden panel for every public AppearDisappearScript field, so it follows
 * UIManager's field list without naming each panel. Scene adds a BGMusic-tagged audio source, an
 * in-app handler and the options manager with its button texts, then steps the engine once.
 * Platform effects are checked through recorded call lists and Application's opened URL.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class OptionsTests : GameTest
{
	AudioSource music;
	OptionsCallbackManager opt;
	UIManager ui;

	// The Menus scene's UIManager: every panel hidden at y 100, a top bar with its callbacks, the promo hidden.
	internal static UIManager Menu (GameObject promo = null)
	{
		return Make<UIManager> ("UI", u => {
			foreach (FieldInfo f in typeof (UIManager).GetFields ())
				if (f.FieldType == typeof (AppearDisappearScript)) {
					AppearDisappearScript p = Make<AppearDisappearScript> (f.Name, a => a.positionTarget = new[] { Vector3.zero, Vector3.up * 100 });
					p.transform.localPosition = Vector3.up * 100;
					f.SetValue (u, p);
				}
			// Has to follow the loop, because u.Topbar is one of the panels the loop created.
			Make<TopbarCallbacks> ("Top", t => { t.BackButton = Obj ("Back"); t._UIManager = u; }, u.Topbar.transform);
			u.promoButton = promo;
			u.label = Obj ("Label");
			u.promoSticker = Obj ("Sticker");
			u.label.SetActive (false);
			u.promoSticker.SetActive (false);
			if (promo != null)
				promo.SetActive (false);
		});
	}

	internal static bool Shown (AppearDisappearScript p) { return p.transform.localPosition.y < 1f; }

	void Scene ()
	{
		GameObject bg = Obj ("BG");
		bg.tag = "BGMusic";
		music = bg.AddComponent<AudioSource> ();
		Make<InAppHandler> ("IAP");
		ui = Menu ();
		opt = Make<OptionsCallbackManager> ("Options", o => {
			o._UIManager = ui;
			o.SoundButtonText = Text ("S");
			o.MusicButtonText = Text ("M");
			o.NotificationButtonText = Text ("N");
			o.FB_Button_logout = Obj ("Logout");
		});
		Engine.Step ();
	}

	[Fact]
	public void OptionsScreenRunsItsButtons ()
	{
		// Facebook is set up and logged in before the scene so the logout has a session to end.
		FB.Init (() => { });
		FacebookManager.Instance.Login ("", () => { }, e => { });
		Scene ();
		FacebookButtonScript fb = Make<FacebookButtonScript> ("FB", f => { f.FB_Button = Obj ("Panel"); f.FB_Login_Button = Obj ("Login"); f.FB_Button_Logout = opt.FB_Button_logout; });
		Engine.Step ();
		Assert.True (music.isPlaying);
		// Defaults are all on, and music is playing after the first step.
		Assert.Equal ("MUSIC / ON|SOUND / ON|NOTIFICATION / ON", opt.MusicButtonText.text + "|" + opt.SoundButtonText.text + "|" + opt.NotificationButtonText.text);
		Make<MainMenuCallbacks> ("Main", m => m._UIManager = ui).OnMainMenuOptionsClicked ();
		Engine.Run (2);
		Assert.True (Shown (ui.OptionsDialog) && !Shown (ui.MainMenu));
		opt.OptionAchievements ();
		opt.OptionLeaderboard ();
		Assert.Equal (new[] { "ShowAchievementsUI", "ShowLeaderboardUI" }, GooglePlayGames.PlayGamesPlatform.Calls);
		opt.OptionRestorePurchases ();
		Assert.Contains ("queryInventory " + InAppHandler.InAppID_AdRemoval, GoogleIAB.Calls);
		Assert.Equal ("Settings:Achievements:Leaderboard:RestorePurchases", GAEventLogger.MainGameFlow);
		opt.LOGOUTFACEBOOK ();
		Assert.False (FB.IsLoggedIn || opt.FB_Button_logout.activeSelf);
		Assert.True (fb.FB_Login_Button.activeSelf);
		PlayerPreferenceManager.AddCash (700);
		// Wipes saved data: cash goes from 700 back to 0.
		opt.ClearPrefs ();
		Assert.Equal (0, PlayerPreferenceManager.GetCash ());
		Engine.Step ();
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void TogglesFlipStoreAndShowTheState ()
	{
		Scene ();
		opt.OptionSoundToggled ();
		opt.OptionMusicToggled ();
		opt.OptionNotificationToggled ();
		// Each toggle flips one stored flag, so one round turns all three off and stops the track,
		// and a second round turns them back on.
		Assert.False (PlayerPreferenceManager.IsSoundOn () || PlayerPreferenceManager.IsMusicOn () || PlayerPreferenceManager.IsNotificationOn () || music.isPlaying);
		Assert.Equal ("MUSIC / OFF|SOUND / OFF|NOTIFICATION / OFF", opt.MusicButtonText.text + "|" + opt.SoundButtonText.text + "|" + opt.NotificationButtonText.text);
		opt.OptionSoundToggled ();
		opt.OptionMusicToggled ();
		opt.OptionNotificationToggled ();
		Assert.True (PlayerPreferenceManager.IsSoundOn () && PlayerPreferenceManager.IsMusicOn () && PlayerPreferenceManager.IsNotificationOn () && music.isPlaying);
		Assert.Equal ("MUSIC / ON|SOUND / ON|NOTIFICATION / ON", opt.MusicButtonText.text + "|" + opt.SoundButtonText.text + "|" + opt.NotificationButtonText.text);
	}

	[Fact]
	public void StoredMusicOffPausesTheTrackAtStart ()
	{
		// Toggling before Scene stores music off, so the track is not playing once the scene
		// starts.
		PlayerPreferenceManager.ToggleMusic ();
		Scene ();
		Assert.False (music.isPlaying);
		Assert.Equal ("MUSIC / OFF", opt.MusicButtonText.text);
	}

	[Fact]
	public void FacebookLikePaysOnceAndOpensThePageEveryTime ()
	{
		Scene ();
		opt.FACEBOOKLIKE ();
		string page = Application.openedURL;
		// Resetting openedURL shows the second like opens the page again, while cash equal to one
		// reward shows it was paid only once.
		Application.OpenURL ("about:blank");
		opt.FACEBOOKLIKE ();
		Assert.Equal (Constant.FB_LIKE_CASH_REWARD, PlayerPreferenceManager.GetCash ());
		Assert.Equal (page, Application.openedURL);
		Assert.StartsWith ("https://", page);
	}

	[Fact]
	public void UnpaidAdRemovalOpensTheStoreAndKeepsAds ()
	{
		Scene ();
		// With no purchase made, Remove Ads sends a purchase request, keeps ads on and opens the
		// cash purchase view.
		opt.OptionRemoveAds ();
		Engine.Run (2);
		Assert.Contains ("purchaseProduct " + InAppHandler.InAppID_AdRemoval, GoogleIAB.Calls);
		Assert.False (PlayerPreferenceManager.GetHasRemovedAds ());
		Assert.True (Shown (ui.CashPurchaseView));
		Assert.Empty (Engine.Errors);
	}
}
