// Stand-in for the Prime31 Google Play billing plugin: no one pays here, so every purchase fails
// unless a test's own call pays the next one. Answers arrive on the next frame (GoogleIABManager).
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB {

	// Calls made, one line each: "init", "queryInventory a,b", "purchaseProduct a", "consumeProduct a".
	public static List<string> Calls = new List<string> ();

	static GoogleIAB ()
	{
		Engine.Resetting += Calls.Clear;
	}

	// Test only: the next purchase is paid; it completes and awaits verification.
	public static void PayNextPurchase ()
	{
		GoogleIABManager.payNext = true;
	}

	// Test only: these products are owned (queries report them) until consumed.
	public static void Own (params string[] skus)
	{
		GoogleIABManager.owned.UnionWith (skus);
	}

	public static void init (string publicKey)
	{
		Calls.Add ("init");
		GoogleIABManager.Init ();
	}

	public static void queryInventory (string[] skus)
	{
		Calls.Add ("queryInventory " + string.Join (",", skus));
		GoogleIABManager.Query (skus);
	}

	public static void purchaseProduct (string sku)
	{
		Calls.Add ("purchaseProduct " + sku);
		GoogleIABManager.Purchase (sku);
	}

	public static void consumeProduct (string sku)
	{
		Calls.Add ("consumeProduct " + sku);
		GoogleIABManager.Consume (sku);
	}
}
