/*
 * Sets up the helicopter store screen with its callbacks and checks buying, selecting, the promo
 * countdown and the discount panel against stored cash and preferences. Scene adds cash and can
 * store a promo timer as an offset from DateTime.Now. It then builds the in-app handler, the menus
 * through OptionsTests.Menu, the store under the store screen and the callbacks, and steps once.
 * Shows flattens the displayed state into one string so that each state takes a single assertion.
 * The promo tests depend on wall-clock time, so their bounds allow for slow runs.
 */
using System;
using UnityEngine;
using Xunit;
using Heli = StoreUIManager.StoreHeliType;

public class HelicopterStoreTests : GameTest
{
	UIManager ui;
	StoreUIManager store;
	StoreCallbacks cb;
	GameObject promo;

	void Scene (int cash, double promoSeconds = 0)
	{
		PlayerPreferenceManager.AddCash (cash);
		// A promoSeconds of 0 means no promo; a negative value stores a timer that has already run
		// out.
		if (promoSeconds != 0) {
			PlayerPrefs.SetInt ("ChopperOfferTried", 1);
			PreferenceManager.setPromoTimer (DateTime.Now.AddSeconds (promoSeconds));
		}
		Make<InAppHandler> ("IAP");
		Menus ();
		store = Make<StoreUIManager> ("Store", s => {
			s.PriceText = Text ("Price");
			s.HealthText = Text ("Health");
			s.BuyButton = Obj ("Buy");
			s.SelectButton = Obj ("Select");
			s.SelectedLabel = Obj ("Selected");
			s.PromoSticker = Obj ("Promo");
		}, ui.StoreScreen.transform);
		cb = Make<StoreCallbacks> ("Callbacks", c => { c._UIManager = ui; c._StoreUIManager = store; });
		Engine.Step ();
	}

	void Menus ()
	{
		promo = Obj ("PromoButton");
		promo.AddComponent<tk2dButton> ();
		Text ("Time", promo.transform);
		ui = OptionsTests.Menu (promo);
	}

	// Price|health|the shown buttons.
	string Shows ()
	{
		// For example, "12000|200|Buy" means a price of 12000, health 200 and only the Buy button
		// active. An empty price leaves the string starting with "|".
		string s = store.PriceText.text + "|" + store.HealthText.text;
		foreach (GameObject g in new[] { store.BuyButton, store.SelectButton, store.SelectedLabel, store.PromoSticker })
			if (g.activeSelf)
				s += "|" + g.name;
		return s;
	}

	/// <summary>
	/// The promo counts as shown only when the button, the label and the sticker are all active.
	/// </summary>
	bool PromoShown { get { return promo.activeSelf && ui.label.activeSelf && ui.promoSticker.activeSelf; } }

	[Fact]
	public void StoreBuysAndSelectsHelicopters ()
	{
		Scene (20000);
		Make<MainMenuCallbacks> ("Main", m => m._UIManager = ui).OnMainMenuStoreClicked ();
		Engine.Run (2);
		Assert.True (OptionsTests.Shown (ui.StoreScreen) && !OptionsTests.Shown (ui.MainMenu));
		// At the start the owned, already selected helicopter shows no price and the Selected
		// label.
		Assert.Equal ("|100|Selected", Shows ());
		cb.OnHindSelected ();
		Assert.Equal ("12000|200|Buy", Shows ());
		cb.OnBuyButtonClicked ();
		// Buying costs 20000 − 12000 = 8000 in cash and also selects the new helicopter.
		Assert.Equal (8000, PlayerPreferenceManager.GetCash ());
		Assert.Equal (Heli.HIND, PlayerPreferenceManager.GetSelectedHelicopter ());
		Assert.Equal ("|200|Selected", Shows ());
		cb.OnKawasakiSelected ();
		Assert.Equal ("6000|150|Buy", Shows ());
		cb.OnLittlebirdSelected ();
		// An owned but unselected helicopter offers Select instead of Buy.
		Assert.Equal ("|100|Select", Shows ());
		cb.OnSelectClicked ();
		Assert.Equal (Heli.LITTLEBIRD, PlayerPreferenceManager.GetSelectedHelicopter ());
		Assert.Equal ("|100|Selected", Shows ());
		Assert.Equal ("WeaponStore:Buy:SelectButton", GAEventLogger.MainGameFlow);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void ShortOfCashAsksForTheShortfallAndChangesNothing ()
	{
		Scene (10000);
		cb.OnHindSelected ();
		// 10000 is short of the 12000 price, so a cash pack purchase is requested instead. Cash,
		// ownership, selection and the display stay as they were.
		cb.OnBuyButtonClicked ();
		Assert.Equal ("purchaseProduct " + InAppHandler.InAppID_Cash4, GoogleIAB.Calls [GoogleIAB.Calls.Count - 1]);
		Assert.Equal (10000, PlayerPreferenceManager.GetCash ());
		Assert.False (PlayerPreferenceManager.IsHeliBought (Heli.HIND));
		Assert.Equal (Heli.LITTLEBIRD, PlayerPreferenceManager.GetSelectedHelicopter ());
		Assert.Equal ("12000|200|Buy", Shows ());
		Engine.Run (2);
		Assert.True (OptionsTests.Shown (ui.CashPurchaseView));
	}

	[Fact]
	public void UnownedHelicopterCannotBeSelected ()
	{
		Scene (50000);
		cb.OnApacheSelected ();
		// Select has no effect on the unowned Apache, and no cash is spent.
		cb.OnSelectClicked ();
		Assert.Equal (Heli.LITTLEBIRD, PlayerPreferenceManager.GetSelectedHelicopter ());
		Assert.Equal ("20000|300|Buy", Shows ());
		Assert.Equal (50000, PlayerPreferenceManager.GetCash ());
	}

	[Fact]
	public void PromoCountsDownAndHidesWhenItExpires ()
	{
		DateTime saved = DateTime.Now;
		Scene (3000, 65.5);
		// The countdown starts from the whole seconds left: 65, or fewer on a slow machine.
		int least = (int)(65.5 - (DateTime.Now - saved).TotalSeconds);
		Assert.True (PromoShown);
		Assert.Same (ui.gameObject, promo.GetComponent<tk2dButton> ().targetObject);
		Engine.Run (1);
		string shown = promo.GetComponentInChildren<TextMesh> ().text;
		Assert.Matches (@"^00:\d\d:\d\d$", shown);
		// Minutes × 60 + seconds, so "00:01:04" parses to 64.
		int left = int.Parse (shown.Substring (3, 2)) * 60 + int.Parse (shown.Substring (6));
		Assert.InRange (left, least - 1, 64);
		cb.OnKawasakiSelected ();
		// While the promo runs, the helicopter is offered at 3000 with the promo sticker, against
		// 6000 at full price.
		Assert.Equal ("3000|150|Buy|Promo", Shows ());
		// Just before the countdown ends the promo is still shown; five seconds later all three
		// parts are hidden.
		Engine.Run (left - 1);
		Assert.True (PromoShown);
		Engine.Run (5);
		Assert.False (promo.activeSelf || ui.label.activeSelf || ui.promoSticker.activeSelf);
	}

	[Fact]
	public void ExpiredPromoIsHiddenAndFullPrice ()
	{
		Scene (3000, -5);
		Assert.False (promo.activeSelf || ui.label.activeSelf || ui.promoSticker.activeSelf);
		cb.OnKawasakiSelected ();
		Assert.Equal ("6000|150|Buy", Shows ());
	}

	[Fact]
	public void BoughtKawasakiHidesThePromo ()
	{
		// Buying at the promo price of 3000 with exactly 3000 cash leaves 0, hides the promo and
		// later blanks the timer text.
		Scene (3000, 600);
		cb.OnKawasakiSelected ();
		cb.OnBuyButtonClicked ();
		Assert.Equal (0, PlayerPreferenceManager.GetCash ());
		Assert.Equal (Heli.KAWASAKI, PlayerPreferenceManager.GetSelectedHelicopter ());
		Assert.False (promo.activeSelf || ui.label.activeSelf || ui.promoSticker.activeSelf);
		Engine.Run (2);
		Assert.Equal ("", promo.transform.GetChild (0).GetComponent<TextMesh> ().text);
		Assert.Empty (Engine.Errors);
	}

	DiscountPanelScript Discount (int cash)
	{
		PlayerPreferenceManager.AddCash (cash);
		DiscountPanelScript d = Make<DiscountPanelScript> ("Discount", p => {
			p.planeImage = Obj ("Plane").AddComponent<tk2dSprite> ();
			// Sprite names follow the enum's order, so the sprite id equals the plane's enum
			// index.
			p.planeImage.spriteNames = Enum.GetNames (typeof (Constant.PlayerPlane));
			p.disounctValue = Text ("Off");
			p.discounctedPrice = Text ("Price");
			p.discountPercentage = 20;
		});
		d.showDetails (Constant.PlayerPlane.Bomber);
		Engine.Step ();
		return d;
	}

	[Fact]
	public void DiscountedPlaneChargesTheDiscountedPrice ()
	{
		DiscountPanelScript d = Discount (5000);
		// The discounted price is 1200 at 20% off, and Bomber is sprite id 2. Buying leaves 5000 −
		// 1200 = 3800.
		Assert.Equal ("1200|20%|2", d.discounctedPrice.text + "|" + d.disounctValue.text + "|" + d.planeImage.spriteId);
		d.SendMessage ("onBuyButtonPressed");
		Assert.Equal (3800, PlayerPreferenceManager.GetCash ());
		Assert.Equal (1, PlayerPrefs.GetInt ("PlaneUnlockedBomber"));
		Assert.False (d.gameObject.activeSelf);
	}

	[Fact]
	public void DiscountShortOfCashLoadsArsenal ()
	{
		// With 1000 cash, which is below the 1200 price, pressing buy loads the Arsenal scene and
		// charges nothing.
		DiscountPanelScript d = Discount (1000);
		d.SendMessage ("onBuyButtonPressed");
		Assert.Equal (GameData.Scene.Arsenal, Application.loadedLevelName);
		Assert.Equal (1000, PlayerPreferenceManager.GetCash ());
		Assert.Equal (0, PlayerPrefs.GetInt ("PlaneUnlockedBomber"));
	}

	[Fact]
	public void PromoEndShowsFullPrice ()
	{
		Scene (6000, 2.5);
		cb.OnKawasakiSelected ();
		Assert.Equal ("3000|150|Buy|Promo", Shows ());
		// The promo timer is kept against DateTime.Now, so real time is let pass as well as engine
		// time before full price is expected.
		System.Threading.Thread.Sleep (1600);
		Engine.Run (3);
		Assert.Equal ("6000|150|Buy", Shows ());
	}
}
