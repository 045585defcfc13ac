/*
 * Drives the in-game pause panel end to end. The constructor builds a player, a camera rig, a HUD
 * and a UI manager around a PauseCallbacks component, steps the engine once, and grants 20 gold.
 * Each test then pauses through the UI manager and presses the panel's buttons. Pause and
 * AssertResumed both wait 0.6 seconds, which the tests rely on to let the panel slide between its
 * shown and hidden targets. All gold arithmetic in the tests starts from that grant of 20.
 */
using UnityEngine;
using Xunit;

public class PauseTests : GameTest
{
	HealthController player;
	PlayerEntity heli;
	UIManager ui;
	PauseCallbacks pause;
	/// <summary>
	/// Second slide target of every test panel; the first is the origin, so a panel at the origin
	/// counts as shown and one at this point counts as hidden.
	/// </summary>
	static Vector3 hidden = Vector3.up * 9;

	static AppearDisappearScript Panel (string name) { return Make<AppearDisappearScript> (name, a => a.positionTarget = new[] { Vector3.zero, hidden }); }

	/// <summary>
	/// Builds n separate icon objects; the int array only supplies the count.
	/// </summary>
	static GameObject[] Objs (int n) { return System.Array.ConvertAll (new int[n], i => Obj ("Icon")); }

	public PauseTests ()
	{
		AppearDisappearScript panel = Panel ("Pause");
		panel.gameObject.AddComponent<UIManagerComponent> ();
		pause = Callbacks (panel);
		player = pause.playerCollision;
		heli = player.GetComponent<PlayerEntity> ();
		Make<HUDHandler> ("HUD", h => h.bombText = Text ("Bombs"));
		ui = Make<UIManager> ("UI", u => { u.Background = Panel ("Bg"); u.Topbar = Panel ("Top"); u.Pause = panel; });
		pause._UIManager = ui;
		Engine.Step ();
		// Every test starts with 20 gold, so the expected balances below are all counted down from
		// this grant.
		PlayerPreferenceManager.AddGold (20);
	}

	// The pause panel's callbacks with the player and the camera rig of the gameplay scene.
	internal static PauseCallbacks Callbacks (AppearDisappearScript panel)
	{
		Make<Camera> ("Cam", c => c.tag = "MainCamera");
		HealthController player = Make<HealthController> ("Player", h => h.tag = Constant.TAG_PLAYER);
		player.gameObject.AddComponent<PlayerCollisionScript> ().gameObject.AddComponent<BoxCollider> ();
		player.gameObject.AddComponent<PlayerEntity> ();
		// The rig starts disabled with LevelStarted already set, so the tests can see pausing
		// clear that flag and resuming set it again.
		Make<NewCameraController> ("Rig", c => { c.tag = "CameraHolder"; c.enabled = false; c.LevelStarted = true; });
		PauseCallbacks pause = panel.gameObject.AddComponent<PauseCallbacks> ();
		// Three entries each for the icon backgrounds and descriptions, matching index 2 used for
		// the shield below; the sound buttons are a pair where index 0 shows after sound is turned
		// off.
		pause.SelectedIconBG = Objs (3);
		pause.UnSelectedIconBG = Objs (3);
		pause.IconDescriptionTexts = Objs (3);
		pause.SoundStateButtons = Objs (2);
		pause.HealthButton = Obj ("Health");
		pause.BombButton = Obj ("Refill");
		pause.HealthWarning = Text ("HealthWarning");
		pause.BombWarning = Text ("BombWarning");
		pause.playerCollision = player;
		return pause;
	}

	void Pause ()
	{
		ui.GotoPause ();
		Engine.Run (0.6f);
	}

	void AssertResumed (bool resumed)
	{
		// Resumed means time scale 1 and the pause flag cleared, paused means scale 0 and the flag
		// set; the extra 0.6 seconds lets the panel finish sliding before its position is checked.
		Assert.Equal (resumed ? 1 : 0, Time.timeScale);
		Assert.Equal (!resumed, Constant.IsShowingPause);
		Engine.Run (0.6f);
		Assert.Equal (resumed ? hidden : Vector3.zero, pause.transform.localPosition);
	}

	[Fact]
	public void PauseBuysForGoldOnceResumesAndGoesToLevels ()
	{
		// Damage and the tutorial bomb count leave both health and bombs below full, so the health
		// and refill buttons are offered.
		player.getHitWithDamage (30);
		heli.SetBombCountForTutorial ();
		Pause ();
		Assert.True (pause.SoundStateButtons [1].activeSelf);
		pause.OnSoundOff ();
		Assert.True (pause.SoundStateButtons [0].activeSelf && !pause.SoundStateButtons [1].activeSelf && !PlayerPreferenceManager.IsSoundOn ());
		pause.OnShieldSelected ();
		Assert.True (pause.SelectedIconBG [2].activeSelf && pause.UnSelectedIconBG [0].activeSelf && !pause.UnSelectedIconBG [2].activeSelf);
		Assert.True (pause.HealthButton.activeSelf);
		pause.OnHealthBought ();
		Assert.Equal (player.TotalHealth, player.health);
		// Health costs 5 of the 20 granted gold, and buying it resumes play with the camera's
		// LevelStarted set again.
		Assert.Equal (15, PlayerPreferenceManager.GetGold ());
		Assert.True (Object.FindObjectOfType<NewCameraController> ().LevelStarted);
		AssertResumed (true);
		Pause ();
		pause.OnShieldBought ();
		AssertResumed (true);
		// With the shield bought, a rocket fired from a pod at (0, 0, -9) still leaves health at
		// full.
		Make<RocketController> ("Pod", r => r.transform.position = Vector3.back * 9).fire ();
		Engine.Run (0.3f);
		Assert.Equal (player.TotalHealth, player.health);
		Pause ();
		pause.OnBombRefillBought ();
		AssertResumed (true);
		// Shield and bomb refill together take the remaining 15 gold down to 3, and the HUD bomb
		// text reads 6 after the refill.
		Assert.Equal (3, PlayerPreferenceManager.GetGold ());
		Assert.Equal ("6", GameObject.Find ("Bombs").GetComponent<TextMesh> ().text);
		// A separate GameUIManager checks the same pause and gameplay slide with its own panels,
		// waiting 1.5 seconds per transition.
		GameUIManager game = Make<GameUIManager> ("GameUI", g => { g.Topbar = Panel ("Bar"); g.PauseScreen = Panel ("Screen"); });
		game.GotoPause ();
		Engine.Run (1.5f);
		Assert.Equal (Vector3.zero, game.PauseScreen.transform.localPosition);
		game.GotoGamePlay ();
		Engine.Run (1.5f);
		Assert.Equal (hidden, game.Topbar.transform.localPosition);
		Assert.Equal (hidden, game.PauseScreen.transform.localPosition);
		Pause ();
		pause.OnGotoLevels ();
		// Going to levels loads the menu scene, asks it to jump to the level screen and restores
		// time scale 1.
		Assert.Equal ("Menus", Application.loadedLevelName);
		Assert.True (PreferenceManager.GetJumpToLevelScreen () && Time.timeScale == 1);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void PauseFreezesGameTimeAndHidesTheRefillWithFullBombs ()
	{
		Pause ();
		float t = Time.time;
		Engine.Run (1);
		NewCameraController cam = Object.FindObjectOfType<NewCameraController> ();
		// Bombs start full here, so the refill button stays hidden, and Time.time not moving
		// across one second shows game time is frozen while paused.
		Assert.True (Time.time == t && !pause.BombButton.activeSelf && !cam.LevelStarted);
		pause.OnResume ();
		AssertResumed (true);
		Assert.True (Time.time > t && cam.LevelStarted);
	}

	[Fact]
	public void ShortOfGoldAsksForTheShortfallAndStaysPaused ()
	{
		// 20 - 18 leaves 2 gold, below every price, so each of the three purchases asks the store
		// for the same gold product instead of spending, and nothing is applied.
		PlayerPreferenceManager.AddGold (-18);
		player.getHitWithDamage (30);
		heli.SetBombCountForTutorial ();
		Pause ();
		pause.OnShieldBought ();
		pause.OnHealthBought ();
		pause.OnBombRefillBought ();
		Assert.Equal (3, GoogleIAB.Calls.FindAll (c => c == "purchaseProduct " + InAppHandler.InAppID_Gold1).Count);
		Assert.Equal (2, PlayerPreferenceManager.GetGold ());
		Assert.True (heli.GetBombCount () == 3 && player.health < player.TotalHealth);
		// Purchases that fall short leave the game paused.
		AssertResumed (false);
	}

	[Fact]
	public void UpdateUIWarnsOfFullHealthNoBombsAndFullBombs ()
	{
		// A fresh player has full health and full bombs, so the health button is replaced by its
		// warning and the refill shows Already Full.
		pause.UpdateUI ();
		Assert.True (!pause.HealthButton.activeSelf && pause.HealthWarning.gameObject.activeSelf);
		Assert.True (!pause.BombButton.activeSelf && pause.BombWarning.text == "Already Full");
		heli.SetBombCountForTutorial ();
		pause.UpdateUI ();
		Assert.True (pause.BombButton.activeSelf && !pause.BombWarning.gameObject.activeSelf);
		// Equipping rockets in slots 2 and 4 makes the bomb refill Not Available even though bombs
		// are below full.
		foreach (WorkshopUIManager.SlotType slot in new[] { WorkshopUIManager.SlotType.SLOT2, WorkshopUIManager.SlotType.SLOT4 })
			PlayerPreferenceManager.SetSlot (slot, WorkshopUIManager.ExtraSlot.ROCKET);
		pause.UpdateUI ();
		Assert.True (!pause.BombButton.activeSelf && pause.BombWarning.text == "Not Available");
	}
}
