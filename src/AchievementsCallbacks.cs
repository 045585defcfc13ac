/*
 * Button handlers for the achievement and level-up popups; closing an achievement popup takes the
 * next ID from the shared queue, so queued achievements show one per click.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class AchievementsCallbacks : MonoBehaviour {

	public void OnAchievementAcknowledgeClicked()
	{
		FindObjectOfType<AchievementsUIManager> ().HideAchievement ();

				Queue<String> achievements = PlayServicesManager.AchievementQueue;
				// An empty queue leaves the popup closed.
				if (achievements.Count != 0) {
						String achievementId = achievements.Dequeue ();
						FindObjectOfType<AchievementsUIManager> ().ShowAchievement (achievementId);
				}
	}

	public void OnLevelUpAcknowledgeClicked()
	{
		FindObjectOfType<AchievementsUIManager> ().HideLevelUp ();
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
	}

}
