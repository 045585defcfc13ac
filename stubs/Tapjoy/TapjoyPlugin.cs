// Stand-in for the Tapjoy plugin: records each connect request and answers that it failed, as no
// Tapjoy service is reachable here.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Tapjoy_Unity.Plugin {

	public class TapjoyPlugin {

#pragma warning disable 0067
		public static event Action connectCallSucceeded;
#pragma warning restore 0067
		public static event Action connectCallFailed;
		// Calls made, one line each: "RequestTapjoyConnect <app id>".
		public static List<string> Calls = new List<string> ();

		static TapjoyPlugin ()
		{
			Engine.Resetting += Calls.Clear;
		}

		public static void RequestTapjoyConnect (string appID, string secretKey, Dictionary<string, object> flags)
		{
			Calls.Add ("RequestTapjoyConnect " + appID);
			connectCallFailed?.Invoke ();
		}
	}
}
