/*
 * Passes each call to FB through one lazily created instance and keeps no state of its own, so
 * init and login checks always ask FB directly. Calls that report through a single error string
 * are split by Result into separate success and failure callbacks. Friend lists come back as new
 * Profile objects holding id and names. Invite results are written through FBDataManager one id at
 * a time, and a failed invite or wall post is only logged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook;

/// <summary>
/// The game's wrapper over the Facebook SDK; init and login state are the SDK's own.
/// </summary>
public class FacebookManager {

	static FacebookManager instance;

	public static FacebookManager Instance {
		get {
			if (instance == null)
				instance = new FacebookManager ();
			return instance;
		}
	}

	public bool InitCalled {
		get { return FB.IsInitialized; }
	}

	public bool LoggedIn {
		get { return FB.IsLoggedIn; }
	}

	public void Initialize (Action onInitComplete) {
		FB.Init (onInitComplete);
	}

	public void Login (string scope, Action onSuccess, Action<string> onFailure) {
		FB.Login (scope, Result (onSuccess, onFailure));
	}

	public void Logout () {
		FB.Logout ();
	}

	public void RequestFriends (Action<List<Profile>> onSuccess, Action<string> onFailure) {
		FB.GetFriends ((friends, error) => {
			// A null list means the request failed, and the error string goes to onFailure
			// unchanged.
			if (friends == null) {
				onFailure (error);
				return;
			}
			onSuccess (friends.ConvertAll (f => new Profile { Id = f.Id, FirstName = f.FirstName, LastName = f.LastName }));
		});
	}

	// Every friend picked in the invite dialog is saved as invited, for the invite rewards.
	public void SendInvitations (string message, string title) {
		FB.AppRequest (message, title, (ids, error) => {
			if (ids == null) {
				Debug.Log ("Invite failed: " + error);
				return;
			}
			foreach (string id in ids)
				FBDataManager.saveInvitedFriends (id);
		});
	}

	public void PostScore (int score, Action onSuccess, Action<string> onFailure) {
		FB.PostScore (score, Result (onSuccess, onFailure));
	}

	public void PostToWall (int score, int level) {
		FB.Feed ("I scored " + score + " points at level " + level + "!", error => {
			if (error != null)
				Debug.Log ("Post failed: " + error);
		});
	}

	public void sendGift (Action onSuccess, Action<string> onFailure) {
		FB.SendGift (Result (onSuccess, onFailure));
	}

	/// <summary>
	/// A null error counts as success, and any other string is passed to onFailure.
	/// </summary>
	static Action<string> Result (Action onSuccess, Action<string> onFailure) {
		return error => {
			if (error == null)
				onSuccess ();
			else
				onFailure (error);
		};
	}
}
