/*
 * Builds a small menus scene by hand and drives UIManager navigation through MainMenuCallbacks and
 * TopbarCallbacks, checking which panels are shown after timed engine runs. Panels made by P start
 * at y 50 with targets 0 and 50, and Shown counts y below 1 as on screen, so screen state is read
 * only from positions. Menus wires the workshop, a main menu with four helicopter objects, three
 * level buttons, the tutorial enforcers and the UI manager, then steps the engine once before any
 * callback is called. Tutorial and jump flags saved before Menus decide which branch Play and
 * Escape take.
 */
using UnityEngine;
using Xunit;

public class MenuNavigationTests : GameTest
{
	/// <summary>
	/// Counts OnAppear and OnDisappear calls so tests can check that each fires once per slide and
	/// only when the slide ends.
	/// </summary>
	class Probe : UIManagerComponent
	{
		public int appeared, disappeared;
		public override void OnAppear () { appeared++; }
		public override void OnDisappear () { disappeared++; }
	}

	UIManager ui;
	MainMenuCallbacks menu;
	MenusTutorialManager tut;
	TopbarCallbacks top;
	WorkshopUIManager shop;
	GameObject[] helis;

	static AppearDisappearScript P (string name)
	{
		// Index 0 is the shown position and index 1 the hidden one, so every panel starts off
		// screen.
		AppearDisappearScript p = Make<AppearDisappearScript> (name, a => a.positionTarget = new[] { Vector3.zero, new Vector3 (0, 50, 0) });
		p.transform.localPosition = p.positionTarget [1];
		return p;
	}

	/// <summary>
	/// Uses a threshold rather than exact zero; hidden panels rest at y 50, far above it.
	/// </summary>
	static bool Shown (AppearDisappearScript p) { return p.transform.localPosition.y < 1f; }

	AppearDisappearScript Topbar ()
	{
		AppearDisappearScript bar = P ("Topbar");
		// The back button's active flag is what the tests read to see whether Back is offered.
		top = Make<TopbarCallbacks> ("Callbacks", t => t.BackButton = Obj ("Back"), bar.transform);
		return bar;
	}

	void Menus ()
	{
		helis = new[] { Obj ("Bird"), Obj ("Kawasaki"), Obj ("Hind"), Obj ("Apache") };
		AppearDisappearScript ws = P ("Workshop"), levels = P ("Levels"), main = P ("MainMenu");
		shop = ws.gameObject.AddComponent<WorkshopUIManager> ();
		shop.PlayButton = Obj ("Play");
		shop.OptionPanels = new[] { Obj ("Cannons"), Obj ("Rockets") };
		MainMenuUIManager mm = main.gameObject.AddComponent<MainMenuUIManager> ();
		mm.Helis = helis;
		mm._WorkshopUIManager = shop;
		GameObject list = Obj ("List", levels.transform);
		list.AddComponent<LevelsScroll> ();
		for (int i = 1; i <= 3; i++)
			Make<LevelButtonController> ("L" + i, b => { b.level = i; b.playedState = Obj ("p"); b.currentState = Obj ("c"); b.lockedState = Obj ("l"); }, list.transform);
		list.AddComponent<LevelButtonsInitializer> ();
		tut = Make<MenusTutorialManager> ("Tutorial", t => { t.PlayButtonEnforcer = Obj ("PE"); t.WorkshopButtonEnforcer = Obj ("WE"); t.LevelOneEnforcer = Obj ("LE"); t.RocketEnforcer = Obj ("RE"); });
		// Starts inactive so PlayAfterGameplayTutorialEnforcesLevelOne can see the Play path turn
		// it on.
		tut.LevelOneEnforcer.SetActive (false);
		ui = Make<UIManager> ("UI", u => {
			u.MainMenu = main; u.WorkshopScreen = ws; u.LevelScreen = levels; u.Topbar = Topbar ();
			u.Background = P ("Background"); u.OptionsDialog = P ("Options"); u.StoreScreen = P ("Store");
		});
		top._UIManager = ui;
		menu = Make<MainMenuCallbacks> ("Menu", m => m._UIManager = ui);
		Engine.Step ();
	}

	[Fact]
	public void MenuJob ()
	{
		Menus ();
		// A slide ends between 1.3 and 1.5 seconds, as
		// PanelCallsOnAppearAndOnDisappearWhenSlideEnds shows, so 1.5 lets every move finish.
		Engine.Run (1.5f);
		Assert.True (Shown (ui.Topbar) && Shown (ui.MainMenu));
		Assert.False (top.BackButton.activeSelf);
		menu.OnMainMenuOptionsClicked ();
		Engine.Run (1.5f);
		Assert.True (Shown (ui.OptionsDialog) && Shown (ui.Background) && !Shown (ui.MainMenu) && top.BackButton.activeSelf);
		// Back and the next menu button are pressed in the same frame; the store still ends up
		// shown and the options dialog hidden.
		top.OnBackButtonPressed ();
		menu.OnMainMenuStoreClicked ();
		Engine.Run (1.5f);
		Assert.True (Shown (ui.StoreScreen) && !Shown (ui.OptionsDialog) && !Shown (ui.MainMenu));
		top.OnBackButtonPressed ();
		menu.OnMainMenuWorkshopClicked ();
		Engine.Run (1.5f);
		Assert.True (Shown (ui.WorkshopScreen) && !Shown (ui.StoreScreen) && !Shown (ui.Background));
		Assert.False (shop.PlayButton.activeSelf);
		Assert.True (tut.RocketEnforcer.activeSelf && !tut.WorkshopButtonEnforcer.activeSelf);
		top.OnBackButtonPressed ();
		Engine.Run (1.5f);
		Assert.True (Shown (ui.MainMenu) && !Shown (ui.WorkshopScreen) && !top.BackButton.activeSelf);
		// Each screen visit adds one name to MainGameFlow, joined by colons in visit order; the
		// Back presses add none.
		Assert.Equal ("Settings:WeaponStore:WorkShop", GAEventLogger.MainGameFlow);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void PlayBeforeTutorialLoadsIntermediateScene ()
	{
		Menus ();
		Assert.True (tut.PlayButtonEnforcer.activeSelf);
		menu.OnMainMenuPlayClicked ();
		// With no tutorial flags saved, Play loads IntermediateScene at once, with no engine run,
		// and turns off the Play enforcer.
		Assert.Equal ("IntermediateScene", Application.loadedLevelName);
		Assert.False (tut.PlayButtonEnforcer.activeSelf || top.BackButton.activeSelf);
		Assert.Equal ("Splash:MissionsButton", GAEventLogger.TutorialFlow);
	}

	[Fact]
	public void PlayAfterGameplayTutorialEnforcesLevelOne ()
	{
		PlayerPreferenceManager.SetHasBeenThroughGamePlayTutorial (true);
		Menus ();
		Assert.False (tut.PlayButtonEnforcer.activeSelf);
		menu.OnMainMenuPlayClicked ();
		Engine.Run (1.5f);
		Assert.True (tut.LevelOneEnforcer.activeSelf && Shown (ui.LevelScreen) && !Shown (ui.MainMenu));
		Assert.NotEqual ("IntermediateScene", Application.loadedLevelName);
	}

	[Fact]
	public void PlayAfterAllTutorialsOpensWorkshopWithPlay ()
	{
		PlayerPreferenceManager.SetHasBeenThroughGamePlayTutorial (true);
		PlayerPreferenceManager.SetHasBeenThroughCompleteTutorial (true);
		Menus ();
		menu.OnMainMenuPlayClicked ();
		Engine.Run (1.5f);
		Assert.True (Shown (ui.WorkshopScreen) && shop.PlayButton.activeSelf && !Shown (ui.LevelScreen));
		Assert.False (tut.LevelOneEnforcer.activeSelf);
	}

	[Fact]
	public void JumpFlagShowsLevelScreenOnce ()
	{
		// The jump flag opens the scene on the level screen with Back shown, and is then cleared
		// so it only works once.
		PreferenceManager.SetJumpToLevelScreen (true);
		Menus ();
		Engine.Run (1.5f);
		Assert.True (Shown (ui.LevelScreen) && !Shown (ui.MainMenu) && top.BackButton.activeSelf);
		Assert.False (PreferenceManager.GetJumpToLevelScreen ());
		top.OnBackButtonPressed ();
		Engine.Run (1.5f);
		Assert.True (Shown (ui.MainMenu) && !Shown (ui.LevelScreen));
	}

	[Fact]
	public void EscapeQuitsOnlyAfterWorkshopTutorial ()
	{
		Menus ();
		// Before the workshop tutorial Escape does not quit. After it, the first Escape closes the
		// options dialog back to the main menu, and only a second press requests quit.
		Input.PressKey (KeyCode.Escape);
		Engine.Step ();
		Assert.False (Application.quitRequested);
		PlayerPreferenceManager.SetHasBeenThroughWorkshopTutorial (true);
		menu.OnMainMenuOptionsClicked ();
		Input.PressKey (KeyCode.Escape);
		Engine.Run (1.5f);
		Assert.True (Shown (ui.MainMenu) && !Shown (ui.OptionsDialog));
		Assert.False (Application.quitRequested);
		Input.PressKey (KeyCode.Escape);
		Engine.Step ();
		Assert.True (Application.quitRequested);
	}

	[Fact]
	public void MainMenuShowsOnlySelectedHelicopterWhenSlideEnds ()
	{
		// HIND is the third entry in helis, so only index 2 stays active. At 1.3 seconds the first
		// heli and the open option panel are still unchanged, so the swap waits for the slide to
		// end.
		PlayerPreferenceManager.SetSelectedHelicopter (StoreUIManager.StoreHeliType.HIND);
		Menus ();
		shop.OptionPanels [1].SetActive (true);
		Engine.Run (1.3f);
		Assert.True (helis [0].activeSelf && shop.OptionPanels [1].activeSelf);
		Engine.Run (0.2f);
		Assert.Equal (new[] { false, false, true, false }, System.Array.ConvertAll (helis, h => h.activeSelf));
		Assert.False (shop.OptionPanels [1].activeSelf);
	}

	[Fact]
	public void PanelCallsOnAppearAndOnDisappearWhenSlideEnds ()
	{
		AppearDisappearScript p = P ("Panel");
		Probe probe = p.gameObject.AddComponent<Probe> ();
		Engine.Step ();
		p.Appear ();
		Engine.Run (1.3f);
		Assert.Equal (0, probe.appeared);
		Engine.Run (0.2f);
		Assert.True (probe.appeared == 1 && Shown (p));
		Vector3[] targets = p.positionTarget;
		// With a single target, Disappear leaves the panel shown, calls no OnDisappear and logs no
		// error; the two real targets are then put back.
		p.positionTarget = new[] { Vector3.zero };
		p.Disappear ();
		Engine.Run (1.5f);
		Assert.True (probe.disappeared == 0 && Shown (p) && Engine.Errors.Count == 0);
		p.positionTarget = targets;
		p.Disappear ();
		Engine.Run (1.3f);
		Assert.Equal (0, probe.disappeared);
		Engine.Run (0.2f);
		Assert.True (probe.disappeared == 1 && !Shown (p) && probe.appeared == 1);
	}

	[Fact]
	public void GameplayPurchaseReturnsToPauseOrResults ()
	{
		AppearDisappearScript pause = P ("Pause"), results = P ("Results");
		Probe probe = pause.gameObject.AddComponent<Probe> ();
		PauseTests.Callbacks (pause);
		ui = Make<UIManager> ("UI", u => {
			u.Pause = pause; u.FailComplete = results; u.Topbar = Topbar ();
			u.Background = P ("Background"); u.CashPurchaseView = P ("Cash"); u.CoinPurchaseView = P ("Coin");
		});
		top._UIManager = ui;
		Engine.Step ();
		// After 0.6 seconds the pause panel is shown and OnAppear has fired once.
		ui.GotoPause ();
		Engine.Run (0.6f);
		Assert.True (Shown (pause) && probe.appeared == 1);
		// Opening a purchase view from pause hides pause and fires its OnDisappear. Back returns
		// to pause and fires OnAppear again, so appeared reaches 2.
		top.OnCashAddButtonPressed ();
		Engine.Run (1.5f);
		Assert.True (Shown (ui.CashPurchaseView) && !Shown (pause) && probe.disappeared == 1 && top.BackButton.activeSelf);
		top.OnBackButtonPressed ();
		Engine.Run (1.5f);
		Assert.True (Shown (pause) && !Shown (ui.CashPurchaseView) && probe.appeared == 2);
		ui.GotoFailComplete ();
		top.OnGoldAddButtonPressed ();
		Engine.Run (1.5f);
		Assert.True (Shown (ui.CoinPurchaseView) && !Shown (results));
		// Back from the coin view returns to results with the top bar kept and Back hidden; the
		// extra Back press that follows leaves results shown.
		top.OnBackButtonPressed ();
		Engine.Run (1.5f);
		Assert.True (Shown (results) && Shown (ui.Topbar) && !Shown (ui.CoinPurchaseView) && !top.BackButton.activeSelf);
		top.OnBackButtonPressed ();
		Engine.Run (1.5f);
		Assert.True (Shown (results));
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void GameUIManagerShowsPauseAndPurchase ()
	{
		// Cash saved before the manager exists is still 700 after its first step.
		PlayerPreferenceManager.AddCash (700);
		GameUIManager g = Make<GameUIManager> ("Game", u => {
			u.Topbar = P ("Topbar"); u.PauseScreen = P ("Pause"); u.Background = P ("Background"); u.CashPurchaseView = P ("Cash"); u.AchievementScreen = P ("Achievements");
		});
		Engine.Step ();
		Assert.Equal (700, PlayerPreferenceManager.GetCash ());
		g.GotoPause ();
		Engine.Run (1.5f);
		Assert.True (Shown (g.Topbar) && Shown (g.PauseScreen));
		// The achievement screen is opened between pause and purchase so the next assertion shows
		// GotoCashPurchase hides both.
		g.ShowAchievement ();
		Engine.Run (1.5f);
		g.GotoCashPurchase ();
		Engine.Run (1.5f);
		Assert.True (Shown (g.CashPurchaseView) && Shown (g.Background) && !Shown (g.PauseScreen) && !Shown (g.AchievementScreen));
		g.GotoGamePlay ();
		Engine.Run (1.5f);
		Assert.False (Shown (g.Topbar));
	}
}
