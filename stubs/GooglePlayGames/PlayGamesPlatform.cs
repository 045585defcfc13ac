// Stand-in for the Google Play Games plugin: records each call; reports succeed once the platform
// is activated, and nothing is ever sent to a real service.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames {

	public class PlayGamesPlatform {

		static PlayGamesPlatform instance;
		// Calls made, one line each: "Activate", "ReportProgress <id> <progress>",
		// "ReportScore <board> <score>", "ShowAchievementsUI", "ShowLeaderboardUI".
		public static List<string> Calls = new List<string> ();
		public static bool Activated;
		public static bool DebugLogEnabled { get; set; }

		static PlayGamesPlatform ()
		{
			Engine.Resetting += () => {
				Calls.Clear ();
				Activated = false;
				DebugLogEnabled = false;
			};
		}

		public static PlayGamesPlatform Instance {
			get { return instance ?? (instance = new PlayGamesPlatform ()); }
		}

		public static PlayGamesPlatform Activate ()
		{
			Calls.Add ("Activate");
			Activated = true;
			return Instance;
		}

		public void ReportProgress (string id, double progress, Action<bool> callback)
		{
			Calls.Add ("ReportProgress " + id + " " + progress);
			callback (Activated);
		}

		public void ReportScore (long score, string board, Action<bool> callback)
		{
			Calls.Add ("ReportScore " + board + " " + score);
			callback (Activated);
		}

		public void ShowAchievementsUI ()
		{
			Calls.Add ("ShowAchievementsUI");
		}

		public void ShowLeaderboardUI ()
		{
			Calls.Add ("ShowLeaderboardUI");
		}
	}
}
