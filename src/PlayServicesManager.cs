/*
 * Sends achievements and scores to Play Games through PlayGamesPlatform.Instance and logs whether
 * each report succeeded. Progress is reported on every unlock call. A PlayerPrefs flag per
 * achievement id makes sure the queue and event see each id once, across sessions as well.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Achievements and leaderboards on Play Games. An achievement id is queued, and
/// OnAchievementUnlocked fires, only the first time it is unlocked.
/// </summary>
public static class PlayServicesManager {

	const string UNLOCKED_KEY = "AchievementUnlocked_";

	public static Queue<string> AchievementQueue = new Queue<string> ();
	public static event Action OnAchievementUnlocked;

	public static void UnlockAchievement (string achievementId) {
		PlayGamesPlatform.Instance.ReportProgress (achievementId, 100.0, success => Debug.Log ("Achievement " + achievementId + " reported: " + success));
		// The flag is stored before the id is queued, so any later call for the same id reports
		// again and then returns here.
		if (PlayerPrefs.GetInt (UNLOCKED_KEY + achievementId, 0) == 1)
			return;
		PlayerPrefs.SetInt (UNLOCKED_KEY + achievementId, 1);
		AchievementQueue.Enqueue (achievementId);
		if (OnAchievementUnlocked != null)
			OnAchievementUnlocked ();
	}

	public static void SubmitScore (int score, string leaderboardId) {
		PlayGamesPlatform.Instance.ReportScore (score, leaderboardId, success => Debug.Log ("Score " + score + " reported: " + success));
	}

	public static void ShowAchievement () {
		PlayGamesPlatform.Instance.ShowAchievementsUI ();
	}

	public static void ShowLeaderboard () {
		PlayGamesPlatform.Instance.ShowLeaderboardUI ();
	}
}
