/*
 * Runs the splash-screen launch with its service objects and checks what gets initialised, loaded
 * and logged. Splash builds the splash with a fuel manager and steps once. Launch first adds the
 * game state, billing, ad and offer components. Each service stub records its calls as strings, so
 * the tests compare those lists.
 */
using System.Collections.Generic;
using Assets.Tapjoy_Unity.Plugin;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class LaunchTests : GameTest
{
	static void Splash ()
	{
		Make<SplashScript> ("Splash", s => s._FuelManager = s.gameObject.AddComponent<FuelManager> ());
		Engine.Step ();
	}

	static void Launch ()
	{
		Make<GameState> ("GameState");
		Make<InAppHandler> ("InAppHandler");
		Make<UpsightAdmanager> ("Upsight", u => u.androidAppToken = "tok");
		Make<CustomTapJoyScript> ("Tapjoy");
		Splash ();
	}

	static int Count (List<string> calls, string call) { return calls.FindAll (c => c == call).Count; }

	[Fact]
	public void LaunchLoadsMenus ()
	{
		// Fuel is used before launch; the first launch fills it back to 1.
		FuelManager.UseFuel ();
		Launch ();
		Engine.Step ();
		Assert.Equal ("Menus", Application.loadedLevelName);
		Assert.Equal (1f, FuelManager.FuelPercentage);
		Assert.False (PlayerPreferenceManager.GetIsFirstLaunch ());
		Assert.Equal (new[] { "Splash", "Splash", "Splash:MainScreen" }, GameAnalytics.Events);
		// Billing is expected to be initialised once and the inventory queried once, with every
		// pack id in order.
		Assert.Equal (new[] { "init", "queryInventory hb0008,hb0009,hb0010,hb0011,hb0012,hb0013,hb0001,hb0002,hb0003,hb0004,hb0005,hb0006" }, GoogleIAB.Calls);
		Assert.True (PlayGamesPlatform.Activated);
		Assert.Equal (new[] { "requestInterstitalAd " + AdManager.MP_AllInterstitial }, MoPubAndroid.Calls);
		Assert.Equal (new[] { "init tok", "requestAppOpen" }, Upsight.Calls);
		Assert.Equal (new[] { "RequestTapjoyConnect " + AdManager.TAPJOY_APP_ID }, TapjoyPlugin.Calls);
		Assert.NotNull (Object.FindObjectOfType<GameState> ());
		Assert.NotNull (Object.FindObjectOfType<InAppHandler> ());
		// After the menus load, the splash object is gone while the game state and billing handler
		// remain.
		Assert.Null (Object.FindObjectOfType<SplashScript> ());
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void FuelFilledOnFirstLaunchOnly ()
	{
		FuelManager.UseFuel ();
		FuelManager.UseFuel ();
		Splash ();
		Assert.Equal (1f, FuelManager.FuelPercentage);
		FuelManager.UseFuel ();
		Splash ();
		// The second splash is no longer a first launch, so the fuel used before it stays used.
		Assert.Equal (0.5f, FuelManager.FuelPercentage);
	}

	[Fact]
	public void TutorialFlowLoggedOnlyBeforeGameplayTutorial ()
	{
		Splash ();
		Assert.Equal ("Splash", GAEventLogger.TutorialFlow);
		GAEventLogger.TutorialFlow = "";
		// Once the gameplay tutorial is done, the splash logs to the main flow only.
		PlayerPreferenceManager.SetHasBeenThroughGamePlayTutorial (true);
		Splash ();
		Assert.Equal ("", GAEventLogger.TutorialFlow);
		Assert.Equal ("Splash:MainScreen:Splash:MainScreen", GAEventLogger.MainGameFlow);
	}

	[Fact]
	public void BillingInitialisedOnce ()
	{
		Make<InAppHandler> ("A");
		Engine.Step ();
		Make<InAppHandler> ("B");
		Engine.Step ();
		// Two handlers and an explicit initialize call must still give a single billing init.
		InAppHandler.initialize ();
		Engine.Step ();
		Assert.Equal (1, Count (GoogleIAB.Calls, "init"));
	}

	[Fact]
	public void ResumePlacementEveryOtherResumeAfterInit ()
	{
		PlayerPreferenceManager.SetHasBeenThroughCompleteTutorial (true);
		Make<GameState> ("GameState");
		Make<UpsightAdmanager> ("Upsight");
		Engine.Step ();
		List<int> shown = new List<int> ();
		Engine.SendApplicationPause (true);
		Engine.SendApplicationPause (false);
		Engine.SendApplicationPause (false);
		shown.Add (Count (Upsight.Calls, "sendContentRequest game_resume"));
		// Resumes within the first 25 s request no resume placement. After that, a placement is
		// requested only on every other resume, giving the counts 0, 1, 1, 2.
		Engine.Run (25f);
		for (int i = 0; i < 4; i++) {
			Engine.SendApplicationPause (false);
			shown.Add (Count (Upsight.Calls, "sendContentRequest game_resume"));
		}
		Assert.Equal (new[] { 0, 0, 1, 1, 2 }, shown);
		Assert.Equal (7, Count (Upsight.Calls, "requestAppOpen"));
	}

	[Fact]
	public void TapjoyConnectsOnlyOnAndroid ()
	{
		// On a non-Android platform the offer script must not connect and must raise no errors.
		Application.platform = RuntimePlatform.IPhonePlayer;
		Make<CustomTapJoyScript> ("Tapjoy");
		Engine.Step ();
		Assert.Empty (TapjoyPlugin.Calls);
		Assert.Empty (Engine.Errors);
	}
}
