// Stand-in for the Prime31 Google Play billing plugin's event manager: the store's answers, raised
// on the next engine frame by one hidden object kept across scene loads.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using LitJson;
using UnityEngine;

public class GoogleIABManager : MonoBehaviour {

#pragma warning disable 0067
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;
#pragma warning restore 0067

	internal static bool payNext;
	internal static HashSet<string> owned = new HashSet<string> ();
	static List<Action> answers = new List<Action> ();
	static GoogleIABManager runner;
	static int orders;

	static GoogleIABManager ()
	{
		Engine.Resetting += () => {
			payNext = false;
			owned.Clear ();
			answers.Clear ();
		};
	}

	void Update ()
	{
		Action[] now = answers.ToArray ();
		answers.Clear ();
		foreach (Action a in now)
			a ();
	}

	static void Later (Action answer)
	{
		if (runner == null) {
			GameObject go = new GameObject ("GoogleIABManager");
			DontDestroyOnLoad (go);
			runner = go.AddComponent<GoogleIABManager> ();
		}
		answers.Add (answer);
	}

	internal static void Init ()
	{
		Later (() => billingSupportedEvent?.Invoke ());
	}

	internal static void Query (string[] skus)
	{
		List<GooglePurchase> purchases = new List<GooglePurchase> ();
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo> ();
		foreach (string sku in skus) {
			// Every requested SKU is listed here, each at the same fixed price, while the store
			// lists only the products it knows, each at its own price.
			infos.Add (new GoogleSkuInfo { productId = sku, price = "$0.99" });
			if (owned.Contains (sku))
				purchases.Add (new GooglePurchase { productId = sku });
		}
		Later (() => queryInventorySucceededEvent?.Invoke (purchases, infos));
	}

	internal static void Purchase (string sku)
	{
		if (owned.Contains (sku)) {
			Later (() => purchaseFailedEvent?.Invoke ("Unable to buy item (response: 7:Item Already Owned)"));
			return;
		}
		if (!payNext) {
			Later (() => purchaseFailedEvent?.Invoke ("Unable to buy item (response: 1:User canceled)"));
			return;
		}
		payNext = false;
		owned.Add (sku);
		Dictionary<string, object> p = new Dictionary<string, object> ();
		p ["orderId"] = "GPA.TEST-" + ++orders;
		p ["packageName"] = "test.package";
		p ["productId"] = sku;
		p ["purchaseTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds ();
		p ["purchaseState"] = 0;
		p ["developerPayload"] = "";
		p ["purchaseToken"] = Guid.NewGuid ().ToString ("N");
		string data = JsonMapper.ToJson (p);
		// This is only a SHA-256 hash of the purchase data, not the RSA signature Google Play
		// returns, so it cannot pass a check with the app's public key.
		string signature = Convert.ToBase64String (SHA256.HashData (Encoding.UTF8.GetBytes (data)));
		Later (() => purchaseCompleteAwaitingVerificationEvent?.Invoke (data, signature));
	}

	internal static void Consume (string sku)
	{
		if (owned.Remove (sku))
			Later (() => consumePurchaseSucceededEvent?.Invoke (new GooglePurchase { productId = sku }));
		else
			Later (() => consumePurchaseFailedEvent?.Invoke ("Unable to consume item: not owned"));
	}
}
