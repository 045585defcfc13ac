// The start: plays the engine's part for the launch scene. It builds the launch objects as the
// scene holds them, runs frames until the game loads its next scene, and prints what happened.
using System.Collections.Generic;
using Assets.Tapjoy_Unity.Plugin;
using GooglePlayGames;
using UnityEngine;
using Console = System.Console;

static class Program
{
	/// <summary>
	/// Adds the component to a new object that is still inactive, so its Awake waits until Main has
	/// set its fields and turned the object on.
	/// </summary>
	static T Build<T> (string name) where T : MonoBehaviour
	{
		GameObject go = new GameObject (name);
		go.SetActive (false);
		return go.AddComponent<T> ();
	}

	static void Main ()
	{
		SplashScript splash = Build<SplashScript> ("Splash");
		splash._FuelManager = splash.gameObject.AddComponent<FuelManager> ();
		UpsightAdmanager upsight = Build<UpsightAdmanager> ("Upsight");
		upsight.androidAppToken = "app-token";
		upsight.androidAppSecret = "app-secret";
		List<MonoBehaviour> launch = new List<MonoBehaviour> { splash, Build<GameState> ("GameState"),
			Build<InAppHandler> ("InAppHandler"), upsight, Build<CustomTapJoyScript> ("Tapjoy") };
		// Each object is switched on in list order, so the scripts' Awake calls run in that same
		// order.
		foreach (MonoBehaviour script in launch)
			script.gameObject.SetActive (true);

		int frames = 0;
		// Counts frames until the game loads a scene, and stops at 600 so a launch that never
		// loads one still ends.
		while (Application.loadedLevelName == "" && frames < 600) {
			Engine.Step ();
			frames++;
		}
		Engine.Run (0.5f);

		Console.WriteLine ();
		Console.WriteLine ("Scene loaded after " + frames + " frame(s): " + Application.loadedLevelName);
		Console.WriteLine ("Fuel: " + FuelManager.FuelPercentage * 100f + "% (first launch now " + PlayerPreferenceManager.GetIsFirstLaunch () + ")");
		Console.WriteLine ("Analytics design events: " + string.Join (" | ", GameAnalytics.Events));
		Console.WriteLine ("Billing calls: " + string.Join (" | ", GoogleIAB.Calls));
		Console.WriteLine ("Play Games activated: " + PlayGamesPlatform.Activated);
		Console.WriteLine ("Ad calls: " + string.Join (" | ", MoPubAndroid.Calls));
		Console.WriteLine ("Upsight calls: " + string.Join (" | ", Upsight.Calls));
		Console.WriteLine ("Tapjoy calls: " + string.Join (" | ", TapjoyPlugin.Calls));
		// FindAll(s => s) uses UnityEngine.Object's bool conversion, which is false once an object
		// is destroyed, so only scripts that lasted through the load are named.
		Console.WriteLine ("Kept across the scene load: " + string.Join (", ", launch.FindAll (s => s).ConvertAll (s => s.name)));
	}
}
