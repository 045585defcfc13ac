/*
 * Exercises the workshop menu through WorkshopCallbacks. Workshop opens the menu base, adds the
 * given cash, places a helicopter and a tween spot 50 units ahead, wires the callbacks to the UI
 * and shop managers, and opens the workshop. Tests then press buy, upgrade, slot and play buttons.
 * They check cash, stored selections, store purchase requests when cash is short, and where Play
 * leads before and after the workshop tutorial. Prices follow from the cash arithmetic: a first
 * cannon upgrade costs 500 and a medium bomb 800.
 */
using UnityEngine;
using Xunit;
using P = PlayerPreferenceManager;
using F = FuelManager;

public class WorkshopTests : MenuTest
{
	WorkshopCallbacks wc;
	GameObject heli;

	void Workshop (int cash)
	{
		Menu ();
		P.AddCash (cash);
		heli = Obj ("Heli");
		Transform spot = Obj ("Spot").transform;
		spot.position = Vector3.forward * 50;
		wc = Make<WorkshopCallbacks> ("WorkshopCallbacks", w => { w._UIManager = ui; w.UIManager = shop; w.TweenPosition = spot; w.HeliParent = heli; });
		ui.GotoWorkShop (true);
	}

	/// <summary>
	/// Price text shown for the option at index k.
	/// </summary>
	string Price (int k) { return shop.PriceTexts [k].text; }

	[Fact]
	public void Job ()
	{
		Workshop (7000);
		wc.OnCannonSelected ();
		Assert.True (shop.OptionPanels [0].activeSelf && !shop.OptionPanels [1].activeSelf);
		wc.OnRedCannonClicked ();
		// Selecting the red cannon shows its price of 2500.
		Assert.Equal ("2500", Price (0));
		wc.OnCannonBuyButton ();
		wc.OnCannonUpgradeButton ();
		wc.OnRocketSelected ();
		wc.OnAdvancedRocketClicked ();
		wc.OnRocketBuyButton ();
		wc.OnBombSelected ();
		wc.OnMediumBombClicked ();
		wc.OnBombBuyButton ();
		wc.OnExtraSlotSelected ();
		wc.OnSlot1 ();
		wc.OnBombSlot ();
		Assert.Equal ("BOMB", shop.SlotTexts [0].text);
		// The cannon buy and upgrade, the advanced rocket and the medium bomb together spend 6800
		// of the 7000.
		Assert.Equal (200, P.GetCash ());
		Assert.Equal (2, PreferenceManager.GetCannonSelected ());
		Assert.Equal (WorkshopUIManager.RocketType.ADVANCED, P.GetSelectedRocket ());
		Assert.Equal (12, WorkshopUIManager.GetBombCapacity ());
		wc.OnPlay ();
		Engine.Run (2.1f);
		Assert.True (P.GetHasBeenThroughWorkshopTutorial () && P.GetHasBeenThroughCompleteTutorial ());
		Assert.Equal (2, PreferenceManager.GetLevel ());
		// Play ends both tutorials, records level 2 and spends fuel; after one more second
		// IntermediateScene is loaded.
		Assert.True (F.FuelPercentage < 1f);
		Engine.Run (1f);
		Assert.Equal ("IntermediateScene", Application.loadedLevelName);
		Assert.Equal ("Splash:PlayButton", GAEventLogger.TutorialFlow);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void BuySpendsOnceAndShortAsksShortfall ()
	{
		Workshop (1200);
		wc.OnRedCannonClicked ();
		wc.OnCannonBuyButton ();
		wc.OnIntermediateRocketClicked ();
		wc.OnRocketBuyButton ();
		// 1200 covers neither item, so each buy sends one store request in press order and leaves
		// cash and selections unchanged.
		Assert.Equal (new[] { "purchaseProduct hb0010", "purchaseProduct hb0009" }, GoogleIAB.Calls);
		Assert.Equal (1200, P.GetCash ());
		Assert.Equal (0, PreferenceManager.GetCannonSelected () + PreferenceManager.GetRocketSelected ());
		Assert.True (shop.BuyButtons [0].activeSelf && shop.BuyButtons [1].activeSelf);
		wc.OnMediumBombClicked ();
		wc.OnBombBuyButton ();
		// The second press does not charge again: 1200 - 800 = 400, and the buy button is hidden
		// once the bomb is owned.
		wc.OnBombBuyButton ();
		Assert.Equal (400, P.GetCash ());
		Assert.Equal (WorkshopUIManager.BombType.MEDIUM, P.GetSelectedBomb ());
		Assert.False (shop.BuyButtons [2].activeSelf);
	}

	[Fact]
	public void UpgradeSpendsAndShortAsksShortfall ()
	{
		Workshop (700);
		// 700 - 500 = 200; the next cannon upgrade then costs 1000, so it and the rocket upgrade
		// each send a store request while the levels stay at 2 and 1.
		wc.OnCannonUpgradeButton ();
		Assert.Equal (200, P.GetCash ());
		Assert.Equal ("1000", Price (0));
		wc.OnCannonUpgradeButton ();
		wc.OnRocketUpgradeButton ();
		Assert.Equal (new[] { "purchaseProduct hb0010", "purchaseProduct hb0009" }, GoogleIAB.Calls);
		Assert.Equal (200, P.GetCash ());
		Assert.Equal ("2", shop.LevelTexts [0].text);
		Assert.Equal (1, P.GetWorkshopItemLevel (WorkshopUIManager.WorkshopOption.ROCKET, 0));
	}

	[Fact]
	public void EquippedRocketIsFired ()
	{
		Workshop (6000);
		wc.OnExpertRocketClicked ();
		wc.OnRocketBuyButton ();
		Transform t = Obj ("Parts").transform;
		// Four rocket prefabs named Rocket1 to Rocket4; having bought the expert rocket, pressing
		// F must spawn the fourth one and not the first.
		RocketController pod = Make<RocketController> ("Pod", r => r.rocketTypes = Many (4, k => Obj ("Rocket" + (k + 1))));
		Make<NewCameraController> ("Camera", c => {
			c.rockets = new[] { pod };
			c.AmosArray = Many (3, k => Obj ("Gun" + k).transform);
			c.cameraTransform = c.followedTransform = t;
			c.helicopter = Make<NewHelicopterController> ("Heli", h => h.helicopterBody = h.helicopterMainRotor = h.helicopterRearRotor = t);
		});
		// One step before and one after the key press lets the controller set up and then react to
		// F.
		Engine.Step ();
		Input.PressKey (KeyCode.F);
		Engine.Step ();
		Assert.NotNull (GameObject.Find ("Rocket4(Clone)"));
		Assert.Null (GameObject.Find ("Rocket1(Clone)"));
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void LaterPlayChecksFuel ()
	{
		Workshop (0);
		P.SetHasBeenThroughWorkshopTutorial (true);
		wc.OnPlay ();
		Engine.Run (4.5f);
		// Once the tutorial is done, Play with a full tank shows the levels panel, spends no fuel
		// and leaves the helicopter at its local origin.
		Assert.True (Shown (levels) && !Shown (shopPanel));
		Assert.Equal (Vector3.zero, heli.transform.localPosition);
		Assert.Equal (1f, F.FuelPercentage);
		// Fuel is drained until Play should be refused; Play then shows the energy panel and loads
		// no scene.
		while (F.HasEnoughFuelToPlay ())
			F.UseFuel ();
		wc.OnPlay ();
		Engine.Run (4.5f);
		Assert.True (Shown (energy) && !Shown (levels));
		Assert.Equal (Vector3.zero, heli.transform.localPosition);
		Assert.Equal ("", Application.loadedLevelName);
		Assert.Empty (Engine.Errors);
	}
}
