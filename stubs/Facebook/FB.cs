// Stand-in for the Facebook SDK: a local test user logs in; the friend list and the invite
// dialog's answer are set by the host; posts are recorded instead of sent.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class FB {

	public class User {
		public string Id, FirstName, LastName;
	}

	public static bool IsInitialized { get; private set; }
	public static bool IsLoggedIn { get; private set; }
	// Set by the host: the friend list and the ids the invite dialog returns.
	public static List<User> Friends = new List<User> ();
	public static List<string> InviteAnswer = new List<string> ();
	// Each score, feed post, gift and app request, one line each.
	public static List<string> Posts = new List<string> ();
	const string LoggedOut = "Not logged in";

	static FB ()
	{
		Clear ();
		Engine.Resetting += Clear;
	}

	static void Clear ()
	{
		IsInitialized = IsLoggedIn = false;
		Friends.Clear ();
		InviteAnswer.Clear ();
		Posts.Clear ();
	}

	public static void Init (Action onInitComplete)
	{
		IsInitialized = true;
		onInitComplete ();
	}

	public static void Login (string scope, Action<string> callback)
	{
		if (!IsInitialized) {
			callback ("Not initialised");
			return;
		}
		IsLoggedIn = true;
		callback (null);
	}

	public static void Logout ()
	{
		IsLoggedIn = false;
	}

	public static void GetFriends (Action<List<User>, string> callback)
	{
		if (IsLoggedIn)
			callback (new List<User> (Friends), null);
		else
			callback (null, LoggedOut);
	}

	public static void AppRequest (string message, string title, Action<List<string>, string> callback)
	{
		if (!IsLoggedIn) {
			callback (null, LoggedOut);
			return;
		}
		Posts.Add ("request " + title + ": " + message);
		callback (new List<string> (InviteAnswer), null);
	}

	public static void PostScore (int score, Action<string> callback)
	{
		Post ("score " + score, callback);
	}

	public static void Feed (string text, Action<string> callback)
	{
		Post ("feed " + text, callback);
	}

	public static void SendGift (Action<string> callback)
	{
		Post ("gift", callback);
	}

	static void Post (string line, Action<string> callback)
	{
		if (IsLoggedIn)
			Posts.Add (line);
		callback (IsLoggedIn ? null : LoggedOut);
	}
}
