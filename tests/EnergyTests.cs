/*
 * Tests the fuel timer and the energy refill dialog on top of the menu that Menu sets up. Ago
 * writes the stored refill time, Use spends n fuel, and Dialog adds gold and builds the dialog
 * under the energy screen.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using P = PlayerPreferenceManager;
using F = FuelManager;

public class EnergyTests : MenuTest
{
	EnergyRefillCallbacks dialog;

	// The last refill as if it were s seconds ago: time passed while the game was closed.
	static void Ago (double s) { PlayerPrefs.SetString ("FuelRefillTime", DateTime.UtcNow.AddSeconds (-s).Ticks.ToString ()); }

	static void Use (int n) { for (; n > 0; n--) F.UseFuel (); }

	void Dialog (int gold)
	{
		Menu ();
		P.AddGold (gold);
		dialog = Make<EnergyRefillCallbacks> ("Refill", d => {
			d._UIManager = ui;
			d.EnergyRefillStatement = Text ("Statement");
			d.PositiveButton = Make<tk2dButton> ("Yes");
			d.NegativeButton = Make<tk2dButton> ("No");
		}, energy.transform);
	}

	string Said () { return dialog.EnergyRefillStatement.text; }

	[Fact]
	public void Job ()
	{
		Dialog (25);
		Use (F.MAX_FUEL);
		Ago (150);
		top.OnEnergyAddButtonPressed ();
		Engine.Run (2f);
		Assert.True (Shown (energy) && !Shown (main));
		// Empty fuel with the last refill 150 s ago leaves 1200 − 150 = 1050 s, which is 17.5
		// minutes, shown as 17.
		Assert.EndsWith ("in 17 mins.", Said ());
		Assert.True (dialog.PositiveButton.gameObject.activeSelf);
		dialog.OnPositiveButton ();
		Assert.Equal (1f, F.FuelPercentage);
		// Refilling now costs 10 of the 25 gold.
		Assert.Equal (15, P.GetGold ());
		Assert.EndsWith ("AddEnergy:RefillNow:Success", GAEventLogger.MainGameFlow);
		Engine.Run (2f);
		Assert.True (Shown (main) && !Shown (energy));
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void FuelRefillsWithTime ()
	{
		Use (F.MAX_FUEL);
		Assert.False (F.HasEnoughFuelToPlay ());
		Ago (100);
		// From empty, the remaining wait is 1200 s less the time since the last refill: 1100 s
		// after 100 s, and 500 s after 700 s.
		Assert.InRange (F.RemainingSeconds, 1099, 1101);
		Ago (700);
		Assert.Equal (0.5f, F.FuelPercentage);
		Assert.InRange (F.RemainingSeconds, 499, 501);
		Assert.True (F.HasEnoughFuelToPlay ());
		Ago (5000);
		Assert.Equal (1f, F.FuelPercentage);
		Assert.Equal (0f, F.RemainingSeconds);
	}

	[Fact]
	public void ShortOfGoldAsksShortfallAndCancelGoesBack ()
	{
		// Three gold is short of the 10 needed, so yes opens the store for hb0001 and leaves gold
		// and fuel as they were.
		Dialog (3);
		Make<InAppHandler> ("InApp");
		Use (F.MAX_FUEL);
		ui.ShowEnergyWarning ();
		dialog.OnPositiveButton ();
		Assert.Contains ("purchaseProduct hb0001", GoogleIAB.Calls);
		Assert.Equal (3, P.GetGold ());
		Assert.Equal (0f, F.FuelPercentage);
		Engine.Run (2f);
		Assert.True (Shown (coins) && !Shown (energy));
		dialog.OnNegativeButton ();
		Engine.Run (2f);
		Assert.True (Shown (main));
		Assert.EndsWith ("RefillNow:Fail:IAPStore:Gold10:Fail:Cancel", GAEventLogger.MainGameFlow);
	}

	[Fact]
	public void TextSwitchesToSecondsAndHidesAboveHalf ()
	{
		Dialog (0);
		Engine.Step ();
		Assert.Equal ("You already have enough energy to continue!", Said ());
		Assert.False (dialog.PositiveButton.gameObject.activeSelf);
		Use (1);
		DateTime saved = DateTime.UtcNow;
		// A refill REFILL_SECONDS − 59.5 s ago leaves 59.5 s on the one missing unit, under a
		// minute, so the text counts seconds.
		Ago (F.REFILL_SECONDS - 59.5);
		Engine.Step ();
		// The whole seconds left when the dialog read them: 59, or fewer on a slow machine.
		int least = (int)(59.5 - (DateTime.UtcNow - saved).TotalSeconds);
		Match shown = Regex.Match (Said (), @"in (\d+) seconds\.$");
		Assert.True (shown.Success, Said ());
		Assert.InRange (int.Parse (shown.Groups [1].Value), least, 59);
		Assert.True (dialog.PositiveButton.gameObject.activeSelf);
	}
}
