/*
 * Gives the menu test classes a shared scene. Menu creates hidden panels, a top bar with its
 * callbacks, a three-button level list and a workshop whose slot, price and button arrays are all
 * filled. It wires these into a UIManager and steps the engine once. Protected fields keep each
 * piece so subclasses can call UI methods and read button states directly.
 */
using System;
using UnityEngine;

// Base of the menu tests: the Menus scene's UIManager with its panels, top bar, level list and workshop.
public abstract class MenuTest : GameTest
{
	protected UIManager ui;
	protected AppearDisappearScript main, levels, energy, shopPanel, coins;
	protected TopbarCallbacks top;
	protected WorkshopUIManager shop;
	protected LevelsScroll list;
	protected LevelButtonController[] buttons = new LevelButtonController[3];

	protected static AppearDisappearScript Panel (string name)
	{
		// Index 1, 1000 up, is the hidden position each panel starts at; Shown counts y below 1 as
		// displayed.
		AppearDisappearScript p = Make<AppearDisappearScript> (name, a => a.positionTarget = new[] { Vector3.zero, Vector3.up * 1000 });
		p.transform.localPosition = Vector3.up * 1000;
		return p;
	}

	protected static bool Shown (AppearDisappearScript p) { return p.transform.localPosition.y < 1f; }

	/// <summary>
	/// Calls make once for each index 0 to n-1, in order; for example, Many (3, k =&gt; Obj ("Buy"
	/// + k)) gives Buy0, Buy1 and Buy2.
	/// </summary>
	protected static T[] Many<T> (int n, Func<int, T> make) { T[] a = new T[n]; for (int k = 0; k < n; k++) a [k] = make (k); return a; }

	protected void Menu ()
	{
		main = Panel ("MainMenu");
		levels = Panel ("LevelScreen");
		energy = Panel ("EnergyRefill");
		coins = Panel ("Coins");
		shopPanel = Panel ("Workshop");
		AppearDisappearScript topbar = Panel ("Topbar");
		top = Make<TopbarCallbacks> ("TopbarCallbacks", t => t.BackButton = Obj ("Back"), topbar.transform);
		// The level tests expect the selected or saved level's button to end at world x 5,
		// matching CenterX.
		list = Make<LevelsScroll> ("List", s => s.CenterX = 5, levels.transform);
		list.gameObject.AddComponent<LevelButtonsInitializer> ();
		for (int i = 0; i < 3; i++) {
			// n is declared inside the loop, so each setup lambda captures its own level number 1,
			// 2 or 3.
			int n = i + 1;
			buttons [i] = Make<LevelButtonController> (n.ToString (), b => {
				b.level = n;
				b.playedState = Obj ("Played", b.transform);
				b.currentState = Obj ("Current", b.transform);
				b.lockedState = Obj ("Locked", b.transform);
			}, list.transform);
			// Buttons start 10 apart, with button n at local x 10 n before any scroll.
			buttons [i].transform.localPosition = new Vector3 (10 * n, 0, 0);
		}
		shop = shopPanel.gameObject.AddComponent<WorkshopUIManager> ();
		shop.OptionPanels = Many (4, k => Obj ("Option" + k));
		shop.PriceTexts = Many (3, k => Text ("Price" + k));
		shop.LevelTexts = Many (3, k => Text ("Level" + k));
		shop.BuyButtons = Many (3, k => Obj ("Buy" + k));
		shop.UpgradeButtons = Many (3, k => Obj ("Upgrade" + k));
		shop.SlotTexts = Many (4, k => Text ("Slot" + k));
		shop.SlotMarkers = Many (4, k => Obj ("Marker" + k));
		shop.PlayButton = Obj ("Play");
		AppearDisappearScript background = Panel ("Background");
		ui = Make<UIManager> ("UIManager", u => {
			u.MainMenu = main;
			u.Background = background;
			u.LevelScreen = levels;
			u.EnergyRefillDialog = energy;
			u.CoinPurchaseView = coins;
			u.WorkshopScreen = shopPanel;
			u.Topbar = topbar;
		});
		top._UIManager = ui;
		Engine.Step ();
	}
}
