/*
 * Drives the level-selection screen built by MenuTest.Menu and checks what picking a level does:
 * the played, current and locked marks on the three buttons, the list scrolling to the saved
 * level, fuel use, one ad call, an analytics entry and the load of IntermediateScene. Done marks
 * both tutorials finished and Empty drains fuel. Tests call them around Menu to pick a branch:
 * with no tutorials a first pick costs no fuel, and with the tutorials done but no fuel the energy
 * dialog opens. The last test covers LevelButtonScript, which loads a per-episode scene.
 */
using UnityEngine;
using Xunit;
using P = PlayerPreferenceManager;
using F = FuelManager;

public class LevelSelectionTests : MenuTest
{
	void Done ()
	{
		P.SetHasBeenThroughWorkshopTutorial (true);
		P.SetHasBeenThroughCompleteTutorial (true);
	}

	static void Empty ()
	{
		// Loops until HasEnoughFuelToPlay reports false; FirstPickSkipsFuel then expects
		// FuelPercentage of 0.
		while (F.HasEnoughFuelToPlay ())
			F.UseFuel ();
	}

	// Each button's shown states: Played, Current, Locked.
	string States ()
	{
		string s = "";
		foreach (LevelButtonController b in buttons)
			s += (b.playedState.activeSelf ? "P" : "") + (b.currentState.activeSelf ? "C" : "") + (b.lockedState.activeSelf ? "L" : "") + " ";
		return s.Trim ();
	}

	[Fact]
	public void Job ()
	{
		Done ();
		PreferenceManager.SetLevel (2);
		Menu ();
		ui.GotoLevelSelection ();
		Engine.Run (2f);
		Assert.True (Shown (levels) && !Shown (main));
		Assert.Equal ("P C L", States ());
		// Button 2 was placed at local x 20, and 5 is the list's CenterX, so the list has scrolled
		// the saved level's button to the centre; the 3 is decimal precision.
		Assert.Equal (5f, buttons [1].transform.position.x, 3);
		buttons [1].OnLevelSelected ();
		Assert.Equal (2, Constant.CURRENT_LVL);
		Assert.True (F.FuelPercentage < 1f);
		Assert.Single (MoPubAndroid.Calls);
		Assert.EndsWith ("MissionScreen:Mission2", GAEventLogger.MainGameFlow);
		Assert.True (shop.PlayButton.activeSelf);
		Engine.Run (1.1f);
		Assert.Equal ("IntermediateScene", Application.loadedLevelName);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void RefreshAndScrollFollowSavedLevel ()
	{
		Menu ();
		Assert.Equal ("C L L", States ());
		PreferenceManager.SetLevel (5);
		ui.GotoLevelSelection ();
		Assert.Equal ("P P P", States ());
		Assert.Equal (5f, buttons [2].transform.position.x, 3);
	}

	[Fact]
	public void FirstPickSkipsFuel ()
	{
		Menu ();
		Empty ();
		buttons [0].OnLevelSelected ();
		Engine.Run (1.1f);
		Assert.Equal ("IntermediateScene", Application.loadedLevelName);
		Assert.True (P.GetHasBeenThroughCompleteTutorial ());
		Assert.Equal (0f, F.FuelPercentage);
		Assert.Empty (MoPubAndroid.Calls);
	}

	[Fact]
	public void NoFuelShowsEnergyWarning ()
	{
		Done ();
		Menu ();
		Empty ();
		buttons [0].OnLevelSelected ();
		Engine.Run (2f);
		Assert.True (Shown (energy));
		Assert.Equal ("", Application.loadedLevelName);
		Assert.Empty (MoPubAndroid.Calls);
	}

	[Fact]
	public void EpisodeButtonsLoadUnlockedLevels ()
	{
		PlayScreen play = Make<PlayScreen> ("Play");
		LevelButtonScript locked = Make<LevelButtonScript> ("7", b => b.PlayView = play);
		LevelButtonScript open = Make<LevelButtonScript> ("5", b => b.PlayView = play);
		Engine.Step ();
		// Pressing the button set up with false loads nothing, but onPlayPressed on it still sets
		// CURRENT_LVL to 7.
		locked.setCurr_EpisodeAndLEvel (3, 7, false);
		open.setCurr_EpisodeAndLEvel (2, 5, true);
		locked.onLevelButtonPressed ();
		Assert.Equal ("", Application.loadedLevelName);
		open.onLevelButtonPressed ();
		Assert.Equal ("SceneEp2", Application.loadedLevelName);
		Assert.Equal (5, Constant.CURRENT_LVL);
		locked.onPlayPressed ();
		Assert.Equal (7, Constant.CURRENT_LVL);
	}
}
