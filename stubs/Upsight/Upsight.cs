// Stand-in for the Upsight plugin: records each call; no content is ever shown.
using System.Collections.Generic;
using UnityEngine;

public static class Upsight {

	// Calls made, one line each: "init <token>", "requestAppOpen", "sendContentRequest <placement>".
	public static List<string> Calls = new List<string> ();

	static Upsight ()
	{
		Engine.Resetting += Calls.Clear;
	}

	public static void init (string androidAppToken, string androidAppSecret)
	{
		Calls.Add ("init " + androidAppToken);
	}

	public static void requestAppOpen ()
	{
		Calls.Add ("requestAppOpen");
	}

	public static void sendContentRequest (string placementID, bool showsOverlayImmediately, bool shouldAnimate)
	{
		Calls.Add ("sendContentRequest " + placementID);
	}
}
