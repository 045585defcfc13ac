using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Base of the job tests: every test starts on a cleared engine with the game's shared state reset,
// and builds the objects a scene would hold.
public abstract class GameTest
{
	protected GameTest ()
	{
		Engine.Reset ();
		GAEventLogger.MainGameFlow = GAEventLogger.TutorialFlow = GAEventLogger.IAPStoreFlow = GAEventLogger.OneTimeOfferFlow = "";
		Constant.CURRENT_LVL = Constant.CURRENT_EP = 1;
		Constant.IsShowingPause = Constant.CachedHasBeenThroughGameplayTutorial = false;
		AdManager.localAdsCount = 0;
		MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.INTERSTITIAL_NONE;
		Constants.currentCash = Constants.currentCoin = 0;
		Constant.BossHealth = 0f;
		Constant.playWithOneTimeChopperOffer = false;
		AssemblyCSharp.Scorecard.GetInstance ().Reset ();
		PlayServicesManager.AchievementQueue.Clear ();
		Private (typeof (InAppHandler), "initialized", false);
		Private (typeof (InAppHandler), "LAST_PURCHASE_ATTEMPT_CURRENCY", InAppHandler.Currency.CASH);
		Private (typeof (GA_ExampleHighScore), "score", 0);
	}

	// Private static state of the game that outlives Engine.Reset.
	static void Private (Type type, string field, object value)
	{
		type.GetField (field, BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, value);
	}

	// A scene object: inactive while its fields are set, as in a scene file, then woken.
	protected static T Make<T> (string name, Action<T> setup = null, Transform parent = null) where T : Component
	{
		GameObject go = Obj (name, parent);
		go.SetActive (false);
		T component = go.AddComponent<T> ();
		if (setup != null)
			setup (component);
		go.SetActive (true);
		return component;
	}

	protected static GameObject Obj (string name, Transform parent = null)
	{
		GameObject go = new GameObject (name);
		if (parent != null)
			go.transform.parent = parent;
		return go;
	}

	protected static TextMesh Text (string name, Transform parent = null) { return Obj (name, parent).AddComponent<TextMesh> (); }
}
