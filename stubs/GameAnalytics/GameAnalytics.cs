// Stand-in for the GameAnalytics SDK: records each design event instead of sending it.
using System.Collections.Generic;
using UnityEngine;

public static class GameAnalytics {

	// Event ids in order, and the value sent with each (0 when none).
	public static List<string> Events = new List<string> ();
	public static List<float> Values = new List<float> ();

	static GameAnalytics ()
	{
		Engine.Resetting += () => {
			Events.Clear ();
			Values.Clear ();
		};
	}

	public static void NewDesignEvent (string eventId)
	{
		NewDesignEvent (eventId, 0f, Vector3.zero);
	}

	public static void NewDesignEvent (string eventId, float value, Vector3 position)
	{
		Events.Add (eventId);
		Values.Add (value);
	}
}
