/*
 * Checks purchase verification against GameServer, the LitJson mapping of a purchase record, the
 * Vector2 and Vector3 helper extensions, and WeaponInfo copying. Verify turns the verify callback
 * into one string, so each case is a single comparison.
 */
using AssemblyCSharp;
using LitJson;
using UnityEngine;
using Xunit;

public class DataModelTests : GameTest
{
	const string Json = "{\"orderId\":\"GPA.1\",\"packageName\":\"pkg\",\"productId\":\"hb0002\",\"purchaseTime\":1400000000000,\"purchaseState\":0,\"developerPayload\":\"dp\",\"purchaseToken\":\"tok\"}";

	// What the game makes of the server's answer: its status, and the product id only on success.
	static string Verify (string data)
	{
		string got = null;
		ServerCallHandler.VerifyInappPurchase (null, data, "sig", (code, message, id) => got = id == null ? code.ToString () : code + " " + id);
		return got;
	}

	[Fact]
	public void ServerAnswerGivesTheVerifiedProductOnlyOnSuccess ()
	{
		// Verification fails until GameServer.AcceptPurchases is set. After that, malformed JSON
		// still fails, but an unknown field like autoRenewing does not.
		Assert.Equal ("Failure", Verify (Json));
		GameServer.AcceptPurchases = true;
		Assert.Equal ("Success hb0002", Verify (Json));
		Assert.Equal ("Failure", Verify ("{\"orderId\":"));
		Assert.Equal ("Success x", Verify ("{\"productId\":\"x\",\"autoRenewing\":false}"));
	}

	[Fact]
	public void PurchaseJsonReadsIntoPurchase ()
	{
		Purchase p = JsonMapper.ToObject<Purchase> (Json);
		// Boxed values must match in type, so purchaseTime, too big for int, is compared as
		// 1400000000000L and purchaseState as an int.
		Assert.Equal (new object[] { "GPA.1", "pkg", "hb0002", 1400000000000L, 0, "dp", "tok" },
			new object[] { p.orderId, p.packageName, p.productId, p.purchaseTime, p.purchaseState, p.developerPayload, p.purchaseToken });
	}

	[Fact]
	public void VectorHelpersReturnChangedCopies ()
	{
		Vector3 v = new Vector3 (1f, 5f, 3f);
		Vector2 w = new Vector2 (1f, 2f), r = w.Rotate (Mathf.PI / 2f);
		// The last pair shows that v itself is unchanged by every helper.
		Assert.Equal (new[] { new Vector3 (0f, 5f, 3f), new Vector3 (1f, 0f, 3f), new Vector3 (1f, 5f, 0f), new Vector3 (3f, 5f, 3f), new Vector3 (1f, 7f, 3f), new Vector3 (1f, 5f, 5f), v },
			new[] { v.SetX (0f), v.SetY (0f), v.SetZ (0f), v.IncrementX (2f), v.IncrementY (2f), v.IncrementZ (2f), new Vector3 (1f, 5f, 3f) });
		Assert.Equal (new[] { new Vector2 (0f, 2f), new Vector2 (1f, 0f), new Vector2 (3f, 2f), new Vector2 (1f, 4f), w },
			new[] { w.SetX (0f), w.SetY (0f), w.IncrementX (2f), w.IncrementY (2f), new Vector2 (1f, 2f) });
		// A counterclockwise quarter turn of (1, 2) gives (1·0 − 2·1, 1·1 + 2·0) = (−2, 1),
		// checked within float tolerance.
		Assert.True (Mathf.Abs (r.x + 2f) < 1e-4f && Mathf.Abs (r.y - 1f) < 1e-4f);
	}

	[Fact]
	public void ClonedWeaponInfoIsIndependentOfTheOriginal ()
	{
		WeaponInfo a = new WeaponInfo { id = 3, name = "Rocket", count = 2 };
		WeaponInfo b = (WeaponInfo)a.Clone (), c = a.ShallowCopy ();
		b.count = 5;
		c.name = "Bomb";
		// id is compared as a long and count as a double; b's count and c's name change while a
		// keeps its values.
		Assert.Equal (new object[] { 3L, "Rocket", 2.0, 3L, "Rocket", 5.0, 3L, "Bomb", 2.0 },
			new object[] { a.id, a.name, a.count, b.id, b.name, b.count, c.id, c.name, c.count });
	}
}
