// Stand-in for the game's own server, in process: it verifies purchases only when a test's own
// call set AcceptPurchases; otherwise it refuses them.
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public static class GameServer {

	public static bool AcceptPurchases;

	static GameServer ()
	{
		Engine.Resetting += () => AcceptPurchases = false;
	}

	// Takes a serialized request ({"call_params":{...}}), answers {"Response":{status, message, productId}}.
	public static string Send (string requestJson)
	{
		JsonData p, purchase;
		try {
			p = JsonMapper.ToObject (requestJson) ["call_params"];
		} catch (Exception) {
			return Answer ("Failure", "Unreadable request", "");
		}
		if (!p.ContainsKey ("api") || (string)p ["api"] != "verify_purchase")
			return Answer ("Failure", "Unknown api", "");
		try {
			purchase = JsonMapper.ToObject ((string)p ["purchase_data"]);
		} catch (Exception) {
			return Answer ("Failure", "Unreadable purchase data", "");
		}
		string productId = purchase.ContainsKey ("productId") ? (string)purchase ["productId"] : "";
		if (productId == "")
			return Answer ("Failure", "Unreadable purchase data", "");
		if (!p.ContainsKey ("signature") || string.IsNullOrEmpty ((string)p ["signature"]))
			return Answer ("Failure", "No signature", "");
		if (!AcceptPurchases)
			return Answer ("Failure", "Purchase refused", "");
		return Answer ("Success", "Purchase verified", productId);
	}

	static string Answer (string status, string message, string productId)
	{
		Dictionary<string, string> r = new Dictionary<string, string> ();
		r ["status"] = status;
		r ["message"] = message;
		r ["productId"] = productId;
		Dictionary<string, object> answer = new Dictionary<string, object> ();
		answer ["Response"] = r;
		return JsonMapper.ToJson (answer);
	}
}
