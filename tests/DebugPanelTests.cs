/*
 * Presses the TestCallBack debug panel's buttons and reads their effects back through the
 * preference and fuel managers; Panel gives the panel a God text to update.
 */
using UnityEngine;
using Xunit;

public class DebugPanelTests : GameTest
{
	static TestCallBack Panel () { return Make<TestCallBack> ("Debug", t => t.GodModeText = Text ("God")); }

	[Fact]
	public void ButtonsGrantCurrencyXpSpendFuelAndConsumeTheTestPurchase ()
	{
		TestCallBack t = Panel ();
		Engine.Step ();
		Assert.Equal ("GodMode/OFF", t.GodModeText.text);
		t.AddCoin ();
		t.AddGold ();
		t.AddGold ();
		t.AddLevel ();
		t.AddEnergy ();
		t.restore ();
		// Each AddCoin or AddGold press adds 100, so two gold presses give 200, and AddLevel adds
		// 100 XP to the level bar.
		Assert.Equal (100, PlayerPreferenceManager.GetCash ());
		Assert.Equal (200, PlayerPreferenceManager.GetGold ());
		Assert.Equal (100f / PlayerPreferenceManager.XP_PER_LEVEL, PlayerPreferenceManager.GetPercentageLevelUpBar ());
		Assert.Equal ((FuelManager.MAX_FUEL - 1f) / FuelManager.MAX_FUEL, FuelManager.FuelPercentage);
		Assert.Equal (new[] { "consumeProduct android.test.purchased" }, GoogleIAB.Calls);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void LevelButtonStopsAtTwelve ()
	{
		TestCallBack t = Panel ();
		for (int i = 0; i < 10; i++)
			t.AddLevelNumber ();
		// Ten presses give level 11, so the count starts at 1; two more presses stop at 12.
		Assert.Equal (11, PreferenceManager.GetLevel ());
		t.AddLevelNumber ();
		t.AddLevelNumber ();
		Assert.Equal (12, PreferenceManager.GetLevel ());
	}

	[Fact]
	public void GodModeFlipsAndShowsItsStateFromTheStoredFlag ()
	{
		PlayerPreferenceManager.SetGodMode (true);
		TestCallBack t = Panel ();
		Engine.Step ();
		Assert.Equal ("GodMode/ON", t.GodModeText.text);
		t.GodMode ();
		Assert.False (PlayerPreferenceManager.GetGodMode ());
		Assert.Equal ("GodMode/OFF", t.GodModeText.text);
		t.GodMode ();
		Assert.True (PlayerPreferenceManager.GetGodMode ());
		Assert.Equal ("GodMode/ON", t.GodModeText.text);
	}
}
