/*
 * Builds a 2D level with two boss parts and a player whose hidden results screen holds the
 * level-complete script and the weapon-offer store. The tests cover the win, loss, rate-us, retry,
 * continue and weapon-offer flows. Scene can be called again for a further level and rebuilds
 * every object. Win bombs both parts, Lose deals overwhelming damage to the player, and each then
 * steps once. Find and Shown read children of the results screen and of the offer view by name.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using W = Constant.Player_Secondary_Weapon_Type;

public class LevelResults2DTests : GameTest
{
	UIManager ui;
	HealthController player;
	LevelCompleteScript lc;
	LevelCompleteStoreScript store;
	TankPartCollision[] parts;

	/// <summary>
	/// Position target 0 is zero, so a panel at Vector3.zero is at its first target.
	/// </summary>
	static AppearDisappearScript Panel (string name) { return Make<AppearDisappearScript> (name, p => p.positionTarget = new[] { Vector3.zero, Vector3.up }); }

	/// <summary>
	/// Creates the child in the given active state; the hidden ones are switched on by the flows
	/// under test.
	/// </summary>
	static GameObject Child (string name, Transform parent, bool active = true) { GameObject go = Obj (name, parent); go.SetActive (active); return go; }

	Transform Find (string path) { return lc.transform.Find (path); }

	string Shown (string label) { return store.WeaponView.transform.FindChild (label).GetComponent<TextMesh> ().text; }

	// A 2D level: camera, UI manager, the player with its hidden results screen, two boss parts.
	void Scene ()
	{
		Obj ("Camera").AddComponent<Camera> ().tag = "MainCamera";
		AppearDisappearScript topbar = Panel ("Topbar");
		Make<TopbarCallbacks> ("TopbarCallbacks", c => c.BackButton = Child ("Back", null, false), topbar.transform);
		ui = Make<UIManager> ("UI", u => { u.Background = Panel ("Background"); u.Topbar = topbar; u.EnergyRefillDialog = Panel ("Energy"); });
		player = Make<HealthController> ("Player", h => {
			h.tag = "Player";
			h.explosionParticle = Obj ("Fx");
			h.gameObject.AddComponent<PlayerCollisionScript> ();
			// The results screen starts inactive, and ending the level is expected to activate it.
			Transform s = Child ("Results", h.transform, false).transform;
			lc = s.gameObject.AddComponent<LevelCompleteScript> ();
			Child ("ButtonsLevelFail", s); Child ("ButtonsLevelComplete", s);
			Transform rate = Child ("ButtonsRateUs", s, false).transform;
			// Each rate-us button gets both a sprite and a button, so it can be enabled or
			// disabled separately.
			foreach (string b in new[] { "BtnRateUs", "BtnFacebook" }) { Child (b, rate).AddComponent<tk2dSprite> (); rate.FindChild (b).gameObject.AddComponent<tk2dButton> (); }
			lc.ContinueDialog = Child ("Continue", s, false);
			lc.TimerText = Text ("Timer", s);
			store = Child ("Store", s).AddComponent<LevelCompleteStoreScript> ();
			store.lvlCompleteScript = lc;
			store.BGWait = Child ("BGWait", s, false);
			Transform v = (store.WeaponView = Child ("WeaponView", store.transform)).transform;
			Text ("CashText", v); Child ("CashIcon", v); Text ("WeaponText", v);
			// Sprite names follow the order of weaponsOrderedList, so sprite id 1 is Wingmen.
			Child ("WeaponImg", v).AddComponent<tk2dSprite> ().spriteNames = new[] { "rocket", "Wingmen", "Shield" };
			store.weaponsOrderedList = new[] { W.RocketI, W.Wingmen, W.LaserPallets };
			h.gameObject.AddComponent<PlayerControlScript> ();
		});
		parts = Enumerable.Range (0, 2).Select (i => Make<TankPartCollision> ("Part", p => {
			p.deathAnimation = Make<tk2dSpriteAnimator> ("Blast");
			p.gameObject.AddComponent<Rigidbody> ();
		})).ToArray ();
		Engine.Step ();
	}

	void Lose () { player.GetComponent<PlayerCollisionScript> ().damagePlayer (100000); Engine.Step (); }

	void Win () { parts [0].onBombCollisionEffect (null); parts [1].onBombCollisionEffect (null); Engine.Step (); }

	[Fact]
	public void BossDefeatedWinsAndNextLoadsMenus ()
	{
		Scene ();
		// Destroying only one of the two parts must not end the level.
		parts [0].onBombCollisionEffect (null);
		Engine.Step ();
		Assert.False (lc.gameObject.activeSelf);
		Win ();
		Assert.True (lc.gameObject.activeSelf && lc.isWon && !lc.ContinueDialog.activeSelf);
		// A win shows 3 stars and scores of 10, and time is frozen (timeScale 0) while the screen
		// is up.
		Assert.Equal (new[] { 3, 10, 10, 0 }, new[] { lc.Stars, lc.Score, lc.BossScore, (int)Time.timeScale });
		lc.onNextPressed ();
		Engine.Step ();
		// Next raises the level to 2, loads the menus and restores timeScale to 1.
		Assert.Equal (new object[] { 2, "menus", 1f }, new object[] { Constant.CURRENT_LVL, Application.loadedLevelName, Time.timeScale });
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void RateUsEveryThirdScreenPaysOnce ()
	{
		// The counter is incremented once before three losses, and the rate-us buttons replace the
		// fail buttons only on the third screen.
		PreferenceManager.incrementLevelCompleteScreenCounter ();
		for (int i = 0; i < 3; i++) {
			Application.LoadLevel ("SceneEp1");
			Engine.Step ();
			Scene ();
			Lose ();
			Engine.Step ();
			Assert.Equal (i == 2, Find ("ButtonsRateUs").gameObject.activeSelf);
			Assert.Equal (i != 2, Find ("ButtonsLevelFail").gameObject.activeSelf);
		}
		lc.RateUsButtonPressed ();
		// Pressing twice pays the reward only once and opens the app URL.
		lc.RateUsButtonPressed ();
		Assert.Equal (Constant.RATE_US_CASH_REWARD, PreferenceManager.GetCash ());
		Assert.Equal (Constant.APP_URL, Application.openedURL);
		lc.SkipRateUsBtnPressed ();
		Assert.True (Find ("ButtonsLevelFail").gameObject.activeSelf && !Find ("ButtonsRateUs").gameObject.activeSelf);
		// After two more screens the content view disables the rate-us button, which has already
		// been used, but keeps the Facebook one.
		PreferenceManager.incrementLevelCompleteScreenCounter (); PreferenceManager.incrementLevelCompleteScreenCounter ();
		lc.loadContentView ();
		Assert.False (Find ("ButtonsRateUs/BtnRateUs").GetComponent<tk2dButton> ().enabled);
		Assert.True (Find ("ButtonsRateUs/BtnFacebook").GetComponent<tk2dButton> ().enabled);
		lc.FaceBookLikeBtnPressed ();
		// The Facebook reward is likewise paid once, on top of the rate-us reward.
		lc.FaceBookLikeBtnPressed ();
		Assert.Equal (Constant.RATE_US_CASH_REWARD + Constant.FB_LIKE_CASH_REWARD, PreferenceManager.GetCash ());
		RateUsCallbacks prompt = Make<RateUsCallbacks> ("RateUs");
		ui.IgnoreInput = true;
		// Later clears IgnoreInput, hides the prompt and resets the counter to 0.
		prompt.Later ();
		Assert.False (ui.IgnoreInput || prompt.gameObject.activeSelf);
		Assert.Equal (0, PreferenceManager.GetLevelCompleteScreenCounter ());
	}

	[Fact]
	public void RetryNeedsFuel ()
	{
		// Uses up all fuel before the level.
		for (int i = 0; i < FuelManager.MAX_FUEL; i++)
			FuelManager.UseFuel ();
		Scene ();
		Lose ();
		// Retrying without fuel opens the energy dialog, logs AddEnergy and loads nothing.
		lc.onRetryPressed ();
		Engine.Run (2f);
		Assert.EndsWith ("AddEnergy", GAEventLogger.MainGameFlow);
		Assert.Equal (Vector3.zero, ui.EnergyRefillDialog.transform.localPosition);
		Assert.Equal (new object[] { false, "" }, new object[] { store.BGWait.activeSelf, Application.loadedLevelName });
		FuelManager.FillFuel ();
		lc.onRetryPressed ();
		Engine.Run (1.5f);
		// With fuel refilled, the retry spends one unit, leaving 1 − 1/MAX_FUEL, and loads the
		// intermediate scene.
		Assert.Equal (1f - 1f / FuelManager.MAX_FUEL, FuelManager.FuelPercentage);
		Assert.Equal ("IntermediateScene", Application.loadedLevelName);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void ContinueCountdownPausesDuringPurchase ()
	{
		Scene ();
		Lose ();
		Engine.Step (1f);
		// One second after the loss, the continue dialog shows 9.
		Assert.Equal (new object[] { true, "9" }, new object[] { lc.ContinueDialog.activeSelf, lc.TimerText.text });
		lc.onContinuePressed ();
		// Of the nine seconds stepped after continue is pressed, the timer moves only from 9 to 8.
		Engine.Step (8f);
		Engine.Step (1f);
		Assert.Equal (new object[] { true, "8" }, new object[] { lc.ContinueDialog.activeSelf, lc.TimerText.text });
		Engine.Run (8.5f);
		Assert.False (lc.ContinueDialog.activeSelf);
		// After the dialog closes, Escape shows the wait background, and the continue purchase
		// request is on record.
		Input.PressKey (KeyCode.Escape);
		Engine.Step ();
		Assert.True (store.BGWait.activeSelf);
		Assert.Contains ("purchaseProduct " + InAppHandler.InAppID_Continue, GoogleIAB.Calls);
	}

	[Fact]
	public void PaidContinueRevivesPlayer ()
	{
		Make<InAppHandler> ("InApp");
		Scene ();
		Lose ();
		GoogleIAB.PayNextPurchase ();
		GameServer.AcceptPurchases = true;
		lc.onContinuePressed ();
		Engine.Run (2f);
		// A paid continue restores full health, destroys the results screen (so it compares equal
		// to null) and sets timeScale back to 1.
		Assert.True (player.health == player.TotalHealth && lc == null && Time.timeScale == 1f);
		Assert.False (player.GetComponent<PlayerControlScript> ().isLevelCompleteFailShown);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void WeaponOfferAfterWinAndLoss ()
	{
		PreferenceManager.addCash (1000);
		Scene ();
		Win ();
		// With 1000 cash, the offer after a win is Wingmen at 800.
		Assert.Equal (new[] { "Wingmen", "800" }, new[] { Shown ("WeaponText"), Shown ("CashText") });
		Assert.Equal (1, store.WeaponView.transform.FindChild ("WeaponImg").GetComponent<tk2dSprite> ().spriteId);
		store.onBuyPressed ();
		Engine.Run (2.5f);
		// Buying the offer advances the level and opens the Arsenal scene at the weapon menu.
		Assert.Equal (new object[] { 2, GameData.Scene.Arsenal, true }, new object[] { Constant.CURRENT_LVL, Application.loadedLevelName, Constant.showWeaponMenuInArsenal });
		PreferenceManager.SetWeaponBought (W.Wingmen, 1);
		// Adds 100 − cash, which leaves exactly 100 cash.
		PreferenceManager.addCash (100 - PreferenceManager.GetCash ());
		Scene ();
		Lose ();
		// With Wingmen owned, the offer after a loss moves on to Shield.
		Assert.True (Shown ("WeaponText") == "Shield" && store.gameObject.activeSelf);
		// Passing true hides the offer store.
		store.showWeaonToBuy (true);
		Assert.False (store.gameObject.activeSelf);
	}

	[Fact]
	public void LeaderboardDragsWithinLimits ()
	{
		Obj ("Camera").AddComponent<Camera> ().tag = "MainCamera";
		Camera.main.transform.position = new Vector3 (0, 0, -10);
		LeaderboardPanelScroller panel = Make<LeaderboardPanelScroller> ("Panel", p => { p.gameObject.AddComponent<BoxCollider> (); p.minLimit = -100; p.maxLimit = 100; });
		// The same pointer path is run twice from different start points, with the button held.
		// The panel must end at 0 or 120 depending on where the press began, staying within the
		// ±100 limits.
		foreach (float x in new[] { 10f, 400f }) {
			Input.mousePosition = new Vector3 (x, 240, 0);
			Input.SetMouseButton (0, true);
			Engine.Step ();
			foreach (float dx in new[] { -60, -60, -60, -60, -60, 60, 60, 60, 60, 60, 60 }) {
				Input.mousePosition += new Vector3 (dx, 0, 0);
				Engine.Step ();
			}
			Assert.Equal (x == 10f ? 0f : 120f, panel.transform.position.x);
			Input.SetMouseButton (0, false);
			Engine.Step ();
		}
		// After release the panel is back at the origin.
		Assert.Equal (Vector3.zero, panel.transform.position);
	}

	[Fact]
	public void SecondLevelScoresOnlyItsOwnBoss ()
	{
		Scene ();
		Win ();
		lc.onNextPressed ();
		Engine.Step ();
		Scene ();
		Win ();
		// The second level's scores are 10 again, not 20, so the boss score does not carry over
		// from the first level.
		Assert.Equal (new[] { 10, 10 }, new[] { lc.Score, lc.BossScore });
	}
}
