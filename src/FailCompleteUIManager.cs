/*
 * Drives the mission results screen. Start adds this mission's kills to the saved total, submits
 * it, requests every kill-count achievement the total has reached and shows the first queued
 * achievement. UpdateUI fills the labels, banks the XP, picks the win or fail panel, requests
 * level achievements and may show a one-time offer. OnEnable schedules a count-up one second later
 * that parses the label text, so UpdateUI must have written numeric text by then.
 */
using AssemblyCSharp;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class FailCompleteUIManager : MonoBehaviour 
{
	/// <summary>
	/// Length of the promo timer set when the trial offer appears: local time now plus one hour.
	/// </summary>
	public const int PROMO_DURATION_HOURS = 1;
	public enum WinFailContext{
		WIN,
		FAIL
	}
	public TextMesh Mission;
	public TextMesh Destruction;
	public TextMesh XP;
	public TextMesh Gold;
	public TextMesh Cash;
	public tk2dButton NextButton;
	public GameObject WinContext;
	public GameObject FailContext;
	public GameObject OneTimeOfferTRY;
	public GameObject OneTimeOffer;
	/// <summary>
	/// Only these levels, 5 to 20, can lead to an offer.
	/// </summary>
	private int[] OneTimeOfferLevels = { 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20 };

	// Use this for initialization
	void Start () 
	{
		AdManager.ShowPHContent("level_complete");
		// Kills are added before the total is read, so thresholds use the running total: 48 saved
		// plus 3 this mission gives 51, which meets the 5, 10, 20 and 50 checks.
		PlayerPreferenceManager.AddToEnemiesKilled (AssemblyCSharp.Scorecard.GetInstance ().EnemiesKilled);
				int EnemiesKilled = PlayerPreferenceManager.GetEnemiesKilled ();
				PlayServicesManager.SubmitScore (EnemiesKilled, "LEADERBOARD_ID_TOTAL_KILLS");
				if (EnemiesKilled > 0 &&  PlayerPreferenceManager.GetHasBeenThroughWorkshopTutorial () ) {
						PlayServicesManager.UnlockAchievement ("ACHIEVEMENT_ID_FIRST_BLOOD");
				}
				if (EnemiesKilled >= 5) {
						PlayServicesManager.UnlockAchievement ("ACHIEVEMENT_ID_NOVICE_PILOT");
				}
				if (EnemiesKilled >= 10) {
						PlayServicesManager.UnlockAchievement ("ACHIEVEMENT_ID_UP_RISING_PILOT");
				}
		
				if (EnemiesKilled >= 20) {
						PlayServicesManager.UnlockAchievement ("ACHIEVEMENT_ID_ROOKIE_PILOT");
				}
				if (EnemiesKilled >= 50) {
						PlayServicesManager.UnlockAchievement ("ACHIEVEMENT_ID_VETERAN_PILOT");
				}
				if (EnemiesKilled >= 100) {
						PlayServicesManager.UnlockAchievement ("ACHIEVEMENT_ID_ACE");
				}
				if (EnemiesKilled >= 250) {
						PlayServicesManager.UnlockAchievement ("ACHIEVEMENT_ID_LETHAL_GUN");
				}
				if (EnemiesKilled >= 500) {
						PlayServicesManager.UnlockAchievement ("ACHIEVEMENT_ID_TOP_GUN");
				}
				if (PlayerPreferenceManager.GetHasBeenThroughWorkshopTutorial ()) {
						PlayServicesManager.UnlockAchievement ("ACHIEVEMENT_ID_JUST_STARTED");
				}
		
				Queue<string> achievements = PlayServicesManager.AchievementQueue;
				// Only the first queued achievement is shown here; the acknowledge handler shows
				// the rest one at a time.
				if (achievements.Count != 0) {
						string achievementId = achievements.Dequeue ();
						FindObjectOfType<AchievementsUIManager> ().ShowAchievement (achievementId);
				}
		}
		
		// Update is called once per frame
		void Update () 
	{
	
	}

	public void UpdateUI(int mission, int destruction, int moneyItem, int weaponsCost, int xp, int gold, int cash, WinFailContext context)
	{
		Mission.text = mission.ToString ();
		Destruction.text = destruction.ToString ();
		// Each call adds xp to the saved total before that total is submitted.
		PlayerPreferenceManager.AddToTotalXP (xp);
		int xpTotal = PlayerPreferenceManager.GetTotalXP ();
		PlayServicesManager.SubmitScore (xpTotal, "LEADERBOARD_ID_GLOBAL_POINTS"); 
		XP.text = xp.ToString ();
		Cash.text = cash.ToString ();
		Gold.text = gold.ToString ();
		if (context == WinFailContext.WIN) {
			WinContext.SetActive (true);
			if (Constant.CURRENT_LVL == Constant.TOTAL_LEVELS) { 
				NextButton.gameObject.SetActive (false);
			} else {
				NextButton.gameObject.SetActive (true);
			}
			FailContext.SetActive (false);
			
			// These match exact level numbers, so only winning level 1, 15 or 30 requests them.
			if (Constant.CURRENT_LVL == 1) {
                                PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_JOB_WELL_DONE");
			}
			if (Constant.CURRENT_LVL == 15) {
                                PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_HALFWAY_DONE");
			}
			if (Constant.CURRENT_LVL == 30) {
                                PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_THREAT_ELIMINATED");
			}
			
			if (FacebookManager.Instance.LoggedIn) {
				FacebookManager.Instance.PostScore (AssemblyCSharp.RewardSystem.GetInstance ().GetMissionScore (true), delegate() {	Debug.Log ("Score Posted successfully");	}, delegate(string Error) {	Debug.Log ("Score Post Failed: " + Error);	});
			}
		}
		else 
		{
		 	WinContext.SetActive(false);
			FailContext.SetActive(true);
                        PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_FIRST_CRASH");

		}

		#region Show OneTimeOffer
		if (Array.Exists (OneTimeOfferLevels, t => t == Constant.CURRENT_LVL)) {
			bool hasUserExhaustedLevelThree = PlayerPreferenceManager.GetOneTimeOfferExhausted (global::OneTimeOffer.OneTimeOfferEnum.ONE_TIME_AP3D_ROCKET_INTERMEDIATE);
			bool hasUserExhaustedLevelFour= PlayerPreferenceManager.GetOneTimeOfferExhausted (global::OneTimeOffer.OneTimeOfferEnum.ONE_TIME_AP3D_HELI_KAWASAKI);
			// The offer is blocked only on level 3 with the rocket offer exhausted or on level 4
			// with the helicopter offer exhausted.
			if ((Constant.CURRENT_LVL == 3 && hasUserExhaustedLevelThree) == false && (Constant.CURRENT_LVL == 4 && hasUserExhaustedLevelFour) == false) {
				GAEventLogger.ResetEventFlow(ref GAEventLogger.OneTimeOfferFlow);
				string missionResult = (context == WinFailContext.WIN) ? "Success" : "Fail";
				GAEventLogger.AppendEvent (ref GAEventLogger.OneTimeOfferFlow, string.Format ("Mission{0}:{1}", Constant.CURRENT_LVL,missionResult));

				// A failed mission shows the trial offer while it is untried and the KAWASAKI
				// helicopter is not owned; otherwise the offer appears once, when the chopper flag
				// is set, which is then cleared.
				if (PlayerPreferenceManager.getOneTimeChopperOfferTried () == false && context == WinFailContext.FAIL && PlayerPreferenceManager.IsHeliBought (StoreUIManager.StoreHeliType.KAWASAKI) == false) {
					OneTimeOfferTRY.SetActive (true);
					DateTime d = System.DateTime.Now.AddHours (PROMO_DURATION_HOURS);
					PreferenceManager.setPromoTimer (d);
				} else {
					if (Constant.playWithOneTimeChopperOffer) {
						Constant.playWithOneTimeChopperOffer = false;
						OneTimeOffer.SetActive (true);
					}
				}
			}

		}
		#endregion
	}

	private void OnAchievementUnlocked()
	{

	}

	void TextTween()
	{
		// Counts each label up from 0 to its current value over one second; Convert.ToInt32 throws
		// FormatException if a label does not hold an integer. Destruction is left static.
		Methods.AnimateText (this, Mission, 0, Convert.ToInt32 (Mission.text), 1f);
		Methods.AnimateText (this, XP, 0, Convert.ToInt32 (XP.text), 1f);
		Methods.AnimateText (this, Cash, 0, Convert.ToInt32 (Cash.text), 1f);
		Methods.AnimateText (this, Gold, 0, Convert.ToInt32 (Gold.text), 1f);
	}

	void OnEnable()
	{
		// Invoke finds TextTween by name, so renaming the method stops the count-up without a
		// compile error.
		Invoke ("TextTween", 1f);
		// Subscribed here and removed in OnDisable, so the static event holds this object only
		// while it is enabled.
		PlayServicesManager.OnAchievementUnlocked += OnAchievementUnlocked;
	}

	void OnDisable()
	{
		PlayServicesManager.OnAchievementUnlocked -= OnAchievementUnlocked;
	}


}
