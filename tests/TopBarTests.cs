/*
 * Checks the menu top bar against stored player progress. Scene seeds 1500 cash, 30 gold, one
 * extra level and a given amount of XP, then builds a hidden level-up popup and a bar whose energy
 * bar is 10 wide. Each test lets the bar animate for a few seconds before reading its texts, bar
 * scales and any level-up. The XP tests show 200 XP filling the level bar.
 */
using UnityEngine;
using Xunit;

public class TopBarTests : GameTest
{
	TopBarUIManager bar;
	AchievementsUIManager popup;

	void Scene (int xp)
	{
		PlayerPreferenceManager.AddCash (1500);
		PlayerPreferenceManager.AddGold (30);
		// The level is 2 after this increment, matching the Level text checked later.
		PlayerPreferenceManager.IncrementCurrentLevel (1);
		PlayerPreferenceManager.IncrementCurrentXP (xp);
		popup = Make<AchievementsUIManager> ("Popups", a => { a.LevelUpScreen = Obj ("LevelUp"); a.LevelNumber = Text ("N"); a.LevelRewardValue = Text ("R"); });
		popup.LevelUpScreen.SetActive (false);
		bar = Make<TopBarUIManager> ("Topbar", t => {
			t.Cash = Text ("Cash"); t.Gold = Text ("Gold"); t.Level = Text ("Level"); t.Energy = Text ("Energy");
			t.EnergyBar = Obj ("EnergyBar"); t.LevelBar = Obj ("LevelBar");
			t.EnergyBar.transform.localScale = new Vector3 (10, 1, 1);
		});
	}

	[Fact]
	public void TopBarJob ()
	{
		Scene (50);
		FuelManager.UseFuel ();
		Engine.Run (3f);
		Assert.Equal (new[] { "1500", "30", "2" }, new[] { bar.Cash.text, bar.Gold.text, bar.Level.text });
		// One UseFuel halves the 10-wide energy bar to 5.
		Assert.Equal (5f, bar.EnergyBar.transform.localScale.x, 2);
		// 50 of 200 XP is a quarter-full bar; at a full width of 21 the expected scale is 21 * 50
		// / 200 = 5.25.
		Assert.Equal (21f * 50 / 200, bar.LevelBar.transform.localScale.x, 2);
		PlayerPreferenceManager.AddCash (-500);
		Engine.Step ();
		Assert.Equal ("1000", bar.Cash.text);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void FullLevelBarLevelsUpOnce ()
	{
		Scene (200);
		// At 0.45 seconds the bar is still filling and no level-up has happened yet.
		Engine.Run (0.45f);
		Assert.Equal (2, PlayerPreferenceManager.GetCurrentLevel ());
		Engine.Run (3f);
		Assert.Equal (3, PlayerPreferenceManager.GetCurrentLevel ());
		Assert.Equal (0f, PlayerPreferenceManager.GetPercentageLevelUpBar ());
		Assert.True (popup.LevelUpScreen.activeSelf);
		Assert.Equal ("3", popup.LevelNumber.text);
		// The level-up gives 2 gold (30 to 32) and resets the bar; 300 more XP later yields only
		// one more level, to 4, and another 2 gold.
		Assert.Equal (32, PlayerPreferenceManager.GetGold ());
		Assert.Equal ("3", bar.Level.text);
		PlayerPreferenceManager.IncrementCurrentXP (300);
		Engine.Run (3f);
		Assert.Equal (4, PlayerPreferenceManager.GetCurrentLevel ());
		Assert.Equal (34, PlayerPreferenceManager.GetGold ());
	}

	[Fact]
	public void BarNotFullNeverLevelsUp ()
	{
		Scene (199);
		Engine.Run (3f);
		Assert.Equal (2, PlayerPreferenceManager.GetCurrentLevel ());
		// 199 of 200 XP leaves the bar at 0.995 without levelling up.
		Assert.Equal (0.995f, PlayerPreferenceManager.GetPercentageLevelUpBar (), 2);
		Assert.False (popup.LevelUpScreen.activeSelf);
		Assert.Equal (30, PlayerPreferenceManager.GetGold ());
	}

	[Fact]
	public void EnergyBarFollowsFuelWithoutShrinking ()
	{
		Scene (0);
		Engine.Run (3f);
		// The energy bar scale tracks fuel, 10 when the tank is full.
		Assert.Equal (10f, bar.EnergyBar.transform.localScale.x, 2);
		FuelManager.UseFuel ();
		Engine.Run (3f);
		Assert.Equal (5f, bar.EnergyBar.transform.localScale.x, 2);
		FuelManager.FillFuel ();
		Engine.Run (3f);
		Assert.Equal (10f, bar.EnergyBar.transform.localScale.x, 2);
	}
}
