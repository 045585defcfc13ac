/*
 * Builds the gameplay scene's results path and checks how a mission end is scored and saved. Scene
 * makes the inactive FailComplete panel with its texts and buttons, a UIManager pointing at it, an
 * achievement popup with twenty icons, and the player helicopter. Enemy adds tagged enemies that
 * carry XP and cash. Tests either kill units with getHitWithDamage and run the engine, or call
 * Result to go straight to the results screen with a chosen level and outcome. Assertions read the
 * panel texts, saved cash, gold, XP and level, achievement titles that come one per
 * acknowledgement, and the offer objects.
 */
using System;
using System.Linq;
using AssemblyCSharp;
using GooglePlayGames;
using UnityEngine;
using Xunit;
using Ctx = FailCompleteUIManager.WinFailContext;

public class MissionResultsTests : GameTest
{
	UIManager ui;
	FailCompleteUIManager fc;
	AchievementsUIManager ach;
	HealthController player;

	/// <summary>
	/// Both targets are zero vectors, so these panels never move; these tests check active flags
	/// and texts, not positions.
	/// </summary>
	static AppearDisappearScript Panel (string name) { return Make<AppearDisappearScript> (name, p => p.positionTarget = new Vector3[2]); }

	static HealthController Unit (string tag, Action<HealthController> setup)
	{
		return Make<HealthController> (tag, h => { h.tag = tag; h.explosionParticle = Obj ("Fx"); h.toBlackenOnDeath = new Renderer[0]; setup (h); });
	}

	// The gameplay scene: camera, UI manager with its hidden results panel, achievement popup, the player.
	void Scene ()
	{
		Obj ("Camera").AddComponent<Camera> ().tag = "MainCamera";
		GameObject panel = Obj ("FailComplete");
		// Starts inactive; LastEnemyKilledWinsOnce reads this flag to see that killing one of two
		// enemies does not end the mission.
		panel.SetActive (false);
		panel.AddComponent<AppearDisappearScript> ().positionTarget = new Vector3[2];
		fc = panel.AddComponent<FailCompleteUIManager> ();
		Transform t = panel.transform;
		fc.Mission = Text ("M", t); fc.Destruction = Text ("D", t); fc.XP = Text ("X", t); fc.Gold = Text ("G", t); fc.Cash = Text ("C", t);
		fc.NextButton = Obj ("Next", t).AddComponent<tk2dButton> ();
		fc.WinContext = Obj ("Win", t); fc.FailContext = Obj ("Fail", t); fc.OneTimeOfferTRY = Obj ("Try", t); fc.OneTimeOffer = Obj ("Offer", t);
		fc.OneTimeOfferTRY.SetActive (false); fc.OneTimeOffer.SetActive (false);
		AppearDisappearScript topbar = Panel ("Topbar");
		Make<TopbarCallbacks> ("TopbarCallbacks", c => c.BackButton = Obj ("Back"), topbar.transform);
		ui = Make<UIManager> ("UI", u => { u.Background = Panel ("Background"); u.Topbar = topbar; u.FailComplete = panel.GetComponent<AppearDisappearScript> (); u._FailCompleteUIManager = fc; });
		ach = Make<AchievementsUIManager> ("Achievements", a => {
			a.AchievementIcons = Enumerable.Range (0, 20).Select (i => Obj ("Icon")).ToArray ();
			// LevelNumber and LevelRewardValue share one text object.
			a.AchievementTitle = Text ("Title"); a.RewardAmount = Text ("Reward"); a.LevelNumber = a.LevelRewardValue = Text ("L");
			a.AchievementScreen = Obj ("Screen"); a.LevelUpScreen = Obj ("LevelUp");
			a.AchievementScreen.SetActive (false);
			Array.ForEach (a.AchievementIcons, i => i.SetActive (false));
		});
		player = Unit ("Player", h => {
			h.gameObject.AddComponent<Rigidbody> ();
			NewHelicopterController heli = h.gameObject.AddComponent<NewHelicopterController> ();
			heli.helicopterMainRotor = Obj ("Rotor").transform; heli.helicopterRearRotor = Obj ("Rear").transform;
			h.gameObject.AddComponent<PlayerEntity> ();
		});
	}

	HealthController Enemy (int xp, int cash)
	{
		return Unit (Constants.TANK3D_TAG_ENEMY, h => {
			h.enemyType = HealthController.EnemyType.HELICOPTER;
			h.XP = xp; h.killCashValue = cash; h.killGoldValue = 1;
			Make<AIController> ("AIController", null, h.transform);
		});
	}

	/// <summary>
	/// Passes fixed numbers to GotoFailComplete; only the level and the win or fail context change
	/// between calls.
	/// </summary>
	void Result (int level, Ctx context) { Constant.CURRENT_LVL = level; ui.GotoFailComplete (10, 0, 0, 0, 5, 0, 0, context); }

	/// <summary>
	/// Makes a new AchievementsCallbacks for each press; each acknowledgement moves the popup to
	/// the next queued title.
	/// </summary>
	void Acknowledge () { Make<AchievementsCallbacks> ("Ok").OnAchievementAcknowledgeClicked (); }

	[Fact]
	public void LastEnemyKilledWinsOnce ()
	{
		PlayerPreferenceManager.SetHasBeenThroughWorkshopTutorial (true);
		PreferenceManager.SetLevel (Constant.CURRENT_LVL = 3);
		Scene ();
		HealthController a = Enemy (20, 100), b = Enemy (30, 200);
		Engine.Run (0.5f);
		a.getHitWithDamage (1000);
		Engine.Run (1f);
		Assert.False (fc.gameObject.activeSelf);
		b.getHitWithDamage (1000);
		Engine.Run (1.5f);
		// Partway through the count-up the mission text is between 1 and 149, short of its final
		// 150.
		Assert.InRange (int.Parse (fc.Mission.text), 1, 149);
		Engine.Run (1.5f);
		Assert.True (fc.WinContext.activeSelf && !fc.FailContext.activeSelf && fc.NextButton.gameObject.activeSelf);
		// Worked totals: cash 100 + 200 = 300, gold 1 + 1 = 2, XP 20 + 30 = 50, and a win at level
		// 3 saves level 4.
		Assert.Equal (new[] { 300, 2, 50, 4 }, new[] { PlayerPreferenceManager.GetCash (), PlayerPreferenceManager.GetGold (), PlayerPreferenceManager.GetTotalXP (), PreferenceManager.GetLevel () });
		Assert.Equal (new[] { "150", "50", "300", "2", "FIRST BLOOD" }, new[] { fc.Mission.text, fc.XP.text, fc.Cash.text, fc.Gold.text, ach.AchievementTitle.text });
		Acknowledge ();
		Assert.Equal ("JUST STARTED", ach.AchievementTitle.text);
		Assert.Single (ach.AchievementIcons, i => i.activeSelf);
		Assert.Equal ("Mission3:Success", GameAnalytics.Events.Last ());
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void PlayerDeathFailsMission ()
	{
		PreferenceManager.SetLevel (Constant.CURRENT_LVL = 3);
		Scene ();
		Enemy (20, 100);
		Engine.Run (0.5f);
		player.getHitWithDamage (100000);
		Engine.Run (2f);
		Assert.True (fc.FailContext.activeSelf && !fc.WinContext.activeSelf && !player.GetComponent<NewHelicopterController> ().enabled);
		Assert.Equal (new[] { "0", "FIRST CRASH" }, new[] { fc.Mission.text, ach.AchievementTitle.text });
		Assert.Equal (3, PreferenceManager.GetLevel ());
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void UnlockFromHighestBelowTwelve ()
	{
		PlayerPreferenceManager.SetHasBeenThroughWorkshopTutorial (true);
		Scene ();
		PreferenceManager.SetLevel (5);
		// With saved level 5, a win at 2 and a fail at 5 keep it at 5, and a win at 5 raises it to
		// 6. At 12 a win keeps 12 and hides Next, while a win at 11 shows Next again.
		Result (2, Ctx.WIN);
		Result (5, Ctx.FAIL);
		Assert.Equal (5, PreferenceManager.GetLevel ());
		Result (5, Ctx.WIN);
		Assert.Equal (6, PreferenceManager.GetLevel ());
		PreferenceManager.SetLevel (12);
		Result (12, Ctx.WIN);
		Assert.Equal (12, PreferenceManager.GetLevel ());
		Assert.False (fc.NextButton.gameObject.activeSelf);
		Result (11, Ctx.WIN);
		Assert.True (fc.NextButton.gameObject.activeSelf);
	}

	[Fact]
	public void KillAchievementsQueuedAndShownOnce ()
	{
		PlayerPreferenceManager.SetHasBeenThroughWorkshopTutorial (true);
		// Starts with eight stored kills. In the first mission four titles are queued and each
		// stays up until acknowledged; the second queues none, yet the UP_RISING_PILOT progress
		// report is sent in both missions.
		PlayerPreferenceManager.AddToEnemiesKilled (8);
		for (int mission = 0; mission < 2; mission++) {
			// Each pass reloads Game and builds the scene again, standing for a new mission.
			Application.LoadLevel ("Game");
			Engine.Step ();
			Scene ();
			Scorecard.GetInstance ().AddXP (5); Scorecard.GetInstance ().AddXP (5);
			Result (3, Ctx.WIN);
			Engine.Step ();
			foreach (string title in mission == 0 ? new[] { "FIRST BLOOD", "NOVICE PILOT", "UP & RISING PILOT", "JUST STARTED" } : new string[0]) {
				Assert.Equal (title, ach.AchievementTitle.text);
				Acknowledge ();
			}
			Assert.False (ach.AchievementScreen.activeSelf);
		}
		Assert.Equal (2, PlayGamesPlatform.Calls.Count (c => c == "ReportProgress ACHIEVEMENT_ID_UP_RISING_PILOT 100"));
	}

	[Fact]
	public void FailFromLevelFiveOffersTrial ()
	{
		Scene ();
		// A fail at 4 and a win at 5 show no trial offer. The first fail from level 5 shows it and
		// sets the promo timer about 60 minutes ahead.
		Result (4, Ctx.FAIL);
		Result (5, Ctx.WIN);
		Assert.False (fc.OneTimeOfferTRY.activeSelf);
		Result (5, Ctx.FAIL);
		Assert.True (fc.OneTimeOfferTRY.activeSelf);
		Assert.InRange ((PreferenceManager.getPromoTimer () - DateTime.Now).TotalMinutes, 59, 60);
		fc.OneTimeOfferTRY.SetActive (false);
		// With the trial marked as tried and a trial run in progress, a fail shows the purchase
		// offer and clears playWithOneTimeChopperOffer.
		PlayerPrefs.SetInt ("ChopperOfferTried", 1);
		Constant.playWithOneTimeChopperOffer = true;
		Result (6, Ctx.FAIL);
		Assert.True (fc.OneTimeOffer.activeSelf && !Constant.playWithOneTimeChopperOffer);
		PlayerPrefs.DeleteKey ("ChopperOfferTried");
		// Once KAWASAKI is bought, a fail no longer shows the trial offer.
		PlayerPreferenceManager.SetHeliBought (StoreUIManager.StoreHeliType.KAWASAKI);
		Result (6, Ctx.FAIL);
		Assert.False (fc.OneTimeOfferTRY.activeSelf);
	}
}
