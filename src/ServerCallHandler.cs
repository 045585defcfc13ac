/*
 * Verifies an in-app purchase synchronously. The purchase JSON is parsed locally, then posted with
 * its signature through GameServer.Send. The answer's Response fields decide which status reaches
 * the callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// Calls to the game's server.
/// </summary>
public static class ServerCallHandler {

	// Sends the purchase to the server for verification; callback gets the status, the server's
	// message and, on success, the verified product id.
	public static void VerifyInappPurchase (MonoBehaviour caller, string purchaseData, string signature, Action<ServerConstants.ResponceStatusCodes, string, string> callback) {
		Purchase purchase = null;
		try {
			purchase = JsonMapper.ToObject<Purchase> (purchaseData);
		} catch (Exception) {
		}
		// Bad purchase data, or data without an id, fails before any server call.
		if (purchase == null || string.IsNullOrEmpty (purchase.productId)) {
			callback (ServerConstants.ResponceStatusCodes.Failure, "Unreadable purchase data", null);
			return;
		}

		request req = new request ();
		req.call_params ["api"] = "verify_purchase";
		req.call_params ["purchase_data"] = purchaseData;
		req.call_params ["signature"] = signature;
		FinalServerResponse answer = new FinalServerResponse ();
		try {
			// Serializing, sending and parsing share one try, so a throw from any of them ends in
			// a Failure callback.
			answer.ServerResponse = JsonMapper.ToObject<respons> (GameServer.Send (JsonMapper.ToJson (req)));
		} catch (Exception e) {
			callback (ServerConstants.ResponceStatusCodes.Failure, "Unreadable server answer: " + e.Message, null);
			return;
		}

		// A missing Response becomes an empty map, which leaves status null and so gives Failure.
		Dictionary<string, string> fields = answer.ServerResponse.Response ?? new Dictionary<string, string> ();
		string status, message, productId;
		fields.TryGetValue ("status", out status);
		fields.TryGetValue ("message", out message);
		fields.TryGetValue ("productId", out productId);
		// Only the exact string Success counts, and the product id is passed only then.
		if (status == "Success")
			callback (ServerConstants.ResponceStatusCodes.Success, message, productId);
		else
			callback (ServerConstants.ResponceStatusCodes.Failure, message, null);
	}

	public static void PrintMessageInLog (string msg) {
		Debug.Log ("Server: " + msg);
	}
}
