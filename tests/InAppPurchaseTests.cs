/*
 * Checks currency and item purchases through InAppHandler against a billing stub and a server
 * flag. GoogleIAB records each call as a string, and the tests expect a purchase to succeed only
 * after PayNextPurchase and to be granted only when GameServer.AcceptPurchases is set. Shop
 * creates the handler, lets it run for 0.2 s and loads the menus level. Menus builds the panels
 * that the failure path slides in. Grants are read back from stored cash and gold, and consumption
 * from the recorded call strings.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using C = InAppHandler.Currency;

public class InAppPurchaseTests : GameTest
{
	/// <summary>
	/// A panel at this position is on screen; Vector3.zero means hidden.
	/// </summary>
	static readonly Vector3 Shown = new Vector3 (0f, 5f, 0f);

	// The launch's handler inits billing and queries, then the menus load.
	static void Shop ()
	{
		Make<InAppHandler> ("InApp");
		Engine.Run (0.2f);
		Application.LoadLevel ("Menus");
		Engine.Step ();
	}

	static UIManager Menus ()
	{
		Func<string, AppearDisappearScript> panel = n => Make<AppearDisappearScript> (n, p => p.positionTarget = new[] { Shown, Vector3.zero });
		AppearDisappearScript top = panel ("Topbar");
		GameObject back = Obj ("Back");
		Make<TopbarCallbacks> ("TopbarCallbacks", t => t.BackButton = back, top.transform);
		return Make<UIManager> ("UIManager", u => {
			u.Background = panel ("Background");
			u.Topbar = top;
			u.CashPurchaseView = panel ("Cash");
			u.CoinPurchaseView = panel ("Coin");
		});
	}

	/// <summary>
	/// Counts exact matches only, so "consumeProduct hb0010" is not counted for other products.
	/// </summary>
	static int Calls (string call) { return GoogleIAB.Calls.Count (c => c == call); }
	static int Cash { get { return PlayerPreferenceManager.GetCash (); } }
	static int Gold { get { return PlayerPreferenceManager.GetGold (); } }

	[Fact]
	public void PaidPurchasesAreVerifiedGrantedOnceAndConsumed ()
	{
		Shop ();
		Assert.Equal (1, Calls ("init"));
		Assert.Equal ("$0.99", Constant.InApp_PriceList [InAppHandler.InAppID_Gold6]);
		GameServer.AcceptPurchases = true;
		GoogleIAB.PayNextPurchase ();
		// A request for 700 cash is expected to grant the 1800 pack, and 15 gold the 20 pack.
		InAppHandler.PurchaseCurrency (700, C.CASH);
		Engine.Run (0.5f);
		GoogleIAB.PayNextPurchase ();
		InAppHandler.PurchaseCurrency (15, C.GOLD);
		Engine.Run (0.5f);
		Assert.Equal (1800, Cash);
		Assert.Equal (20, Gold);
		Assert.Equal (1, Calls ("consumeProduct hb0010"));
		Assert.Equal (1, Calls ("consumeProduct hb0002"));
		Assert.Contains ("IAPStore:Cash1800:Success", GameAnalytics.Events);
		// The IAPStore flow string keeps growing, so the second event carries the first as its
		// prefix.
		Assert.Contains ("IAPStore:Cash1800:Success:Gold20:Success", GameAnalytics.Events);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void PackIsChosenByAmount ()
	{
		// No Shop call is made here, so the calls list holds only the purchase requests. Boundary
		// amounts such as 299 and 300, or 9 and 10, must land on different packs, in the listed
		// order.
		foreach (int a in new[] { 299, 300, 600, 1800, 4500, 10500 })
			InAppHandler.PurchaseCurrency (a, C.CASH);
		foreach (int a in new[] { 9, 10, 20, 60, 150, 350 })
			InAppHandler.PurchaseCurrency (a, C.GOLD);
		string[] packs = { "hb0008", "hb0009", "hb0010", "hb0011", "hb0012", "hb0013", "hb0001", "hb0002", "hb0003", "hb0004", "hb0005", "hb0006" };
		Assert.Equal (packs.Select (p => "purchaseProduct " + p), GoogleIAB.Calls);
	}

	[Fact]
	public void UnpaidPurchaseLogsFailureAndOpensTheStoreOfItsCurrency ()
	{
		Shop ();
		UIManager ui = Menus ();
		InAppHandler.PurchaseCurrency (100, C.CASH);
		Engine.Run (2f);
		// A failed cash purchase slides in the cash view and leaves the coin view hidden; a failed
		// gold purchase does the reverse.
		Assert.Equal (Shown, ui.CashPurchaseView.transform.localPosition);
		Assert.Equal (Vector3.zero, ui.CoinPurchaseView.transform.localPosition);
		Assert.Contains ("IAPStore:Cash300:Fail", GameAnalytics.Events);
		InAppHandler.PurchaseCurrency (100, C.GOLD);
		Engine.Run (2f);
		Assert.Equal (Shown, ui.CoinPurchaseView.transform.localPosition);
		Assert.Equal (Vector3.zero, ui.CashPurchaseView.transform.localPosition);
		// 100 cash and 100 gold are logged as requests for the 300 and 150 packs.
		Assert.Contains ("IAPStore:Cash300:Fail:AddCash:Gold150:Fail", GameAnalytics.Events);
		Assert.Equal (0, Cash + Gold);
		Assert.Equal (0, GoogleIAB.Calls.Count (c => c.StartsWith ("consume")));
	}

	[Fact]
	public void PurchaseTheServerRefusesGrantsNothing ()
	{
		Shop ();
		GoogleIAB.PayNextPurchase ();
		InAppHandler.PurchaseCurrency (5000, C.CASH);
		Engine.Run (0.5f);
		// A paid purchase that the server does not accept is neither granted nor consumed.
		Assert.Equal (0, Cash);
		Assert.Equal (0, Calls ("consumeProduct hb0012"));
		Assert.DoesNotContain (GameAnalytics.Events, e => e.Contains ("Success"));
	}

	[Fact]
	public void ContinueRaisesItsEventAndAdRemovalRemovesAds ()
	{
		Shop ();
		GameServer.AcceptPurchases = true;
		int continues = 0;
		Action onContinue = () => continues++;
		InAppHandler.ContinuePurchased += onContinue;
		try {
			GoogleIAB.PayNextPurchase ();
			InAppHandler.Purchase_Continue ();
			Engine.Run (0.5f);
			Assert.False (PlayerPreferenceManager.GetHasRemovedAds ());
			GoogleIAB.PayNextPurchase ();
			InAppHandler.Purchase_AdRemoval ();
			Engine.Run (0.5f);
		} finally {
			// The event is static, so the handler is removed in finally even when an assertion
			// fails, keeping it out of later tests.
			InAppHandler.ContinuePurchased -= onContinue;
		}
		Assert.Equal (1, continues);
		Assert.Equal (1, Calls ("consumeProduct " + InAppHandler.InAppID_Continue));
		Assert.True (PlayerPreferenceManager.GetHasRemovedAds ());
	}

	[Fact]
	public void AnotherInventoryQueryGrantsAndConsumesOwnedPacks ()
	{
		Shop ();
		// Marks three products as owned. The purchase that follows is not paid, so the cash and
		// gold come only from the owned packs found by the next inventory query.
		GoogleIAB.Own (InAppHandler.InAppID_Cash3, InAppHandler.InAppID_Gold1, InAppHandler.InAppID_AdRemoval);
		InAppHandler.PurchaseCurrency (1000, C.CASH);
		Engine.Run (0.5f);
		Assert.Equal (1800, Cash);
		Assert.Equal (10, Gold);
		Assert.Equal (1, Calls ("consumeProduct hb0010"));
		Assert.Equal (1, Calls ("consumeProduct hb0001"));
		Assert.False (PlayerPreferenceManager.GetHasRemovedAds ());
		// Ad removal is granted only by the restore, and the cash packs are not granted a second
		// time.
		InAppHandler.RestorePurchases ();
		Engine.Run (0.5f);
		Assert.True (PlayerPreferenceManager.GetHasRemovedAds ());
		Assert.Equal (1800, Cash);
		Assert.Empty (Engine.Errors);
	}
}
