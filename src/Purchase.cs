/*
 * Holds one purchase record as public fields with no logic.
 */
using UnityEngine;

public class Purchase  {
	public string orderId;
	public string packageName;
	public string productId;
	public long purchaseTime;
	public int purchaseState;
	public string developerPayload;
	public string purchaseToken;
}
