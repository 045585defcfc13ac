/*
 * Drives the Facebook panel, share button, reward handler and friend list against FB. Panel wires
 * the buttons and reward popup, steps once, then gives FB three friends, ids 1 to 3, named F1 L1
 * to F3 L3. Gold, Invited and Shows read back the gold total, the stored invites and which of the
 * four buttons are active.
 */
using System.Collections.Generic;
using System.Linq;
using Facebook;
using UnityEngine;
using Xunit;

public class FacebookTests : GameTest
{
	/// <summary>
	/// The three positions differ, so each assertion tells which one was reached.
	/// </summary>
	static readonly Vector3 Open = Vector3.up, Closed = Vector3.down, Shown = new Vector3 (0f, 5f, 0f);

	static FacebookButtonScript Panel ()
	{
		FacebookButtonScript p = Make<FacebookButtonScript> ("FBPanel", f => {
			f.FB_Button = Obj ("FB_Button");
			f.FB_Login_Button = Obj ("Login");
			f.FB_Invite_Button = Obj ("Invite");
			f.FB_Reward_Button = Obj ("Reward");
			f.FB_Button_Logout = Obj ("Logout");
			f.RewardPopup = Make<AppearDisappearScript> ("Popup", a => a.positionTarget = new[] { Shown, Vector3.zero }).gameObject;
			f.rewardtext = Text ("RewardText");
			f.rewardCash = Text ("RewardCash");
			f.rewardPerOneUser = 5;
			f.openPosition = Open;
			f.closePosition = Closed;
		});
		Engine.Step ();
		FB.Friends.AddRange (new[] { "1", "2", "3" }.Select (i => new FB.User { Id = i, FirstName = "F" + i, LastName = "L" + i }));
		return p;
	}

	static int Gold { get { return PlayerPreferenceManager.GetGold (); } }
	static bool Invited (string id) { return FBDataManager.getInvitedFriends (id); }
	/// <summary>
	/// The order is login, invite, reward, logout.
	/// </summary>
	static bool[] Shows (FacebookButtonScript f) { return new[] { f.FB_Login_Button, f.FB_Invite_Button, f.FB_Reward_Button, f.FB_Button_Logout }.Select (b => b.activeSelf).ToArray (); }

	[Fact]
	public void PanelLogsInInvitesAndPaysTheInvitedFriends ()
	{
		FacebookButtonScript f = Panel ();
		Engine.Run (1f);
		Assert.Equal (Closed, f.FB_Button.transform.localPosition);
		Assert.Equal (new[] { true, false, false, false }, Shows (f));
		f.onFBButtonPressed ();
		Engine.Run (0.5f);
		Assert.Equal (Open, f.FB_Button.transform.localPosition);
		f.onFBLoginButtonPressed ();
		Assert.Equal (new[] { false, true, true, true }, Shows (f));
		FB.InviteAnswer.AddRange (new[] { "1", "3", "9" });
		f.onFBInvitePressed ();
		f.onFBRewardsPressed ();
		// Of the invite answers 1, 3 and 9, only the two that are friends pay: 2 ×
		// rewardPerOneUser 5 = 10, and 9 pays nothing.
		Assert.Equal (10, Gold);
		f.onFBButtonPressed ();
		Engine.Run (1.5f);
		Assert.Equal (Closed, f.FB_Button.transform.localPosition);
		Assert.Equal (Shown, f.RewardPopup.transform.localPosition);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void InviteSavesTheReturnedFriendsOnlyWhenLoggedIn ()
	{
		FacebookButtonScript f = Panel ();
		FB.InviteAnswer.AddRange (new[] { "1", "3" });
		f.onFBInvitePressed ();
		// Inviting while logged out stores nothing.
		Assert.False (Invited ("1"));
		f.onFBLoginButtonPressed ();
		f.onFBInvitePressed ();
		Assert.Equal (new[] { true, false, true }, new[] { Invited ("1"), Invited ("2"), Invited ("3") });
		// There must be exactly one post, the invite request with its title and message.
		Assert.Single (FB.Posts, "request Select friends to invite.: Copter Battle 3D ! Download free!");
	}

	[Fact]
	public void RewardsPayOncePerInvitedFriendAndNothingWhenLoggedOut ()
	{
		FacebookButtonScript f = Panel ();
		FBDataManager.saveInvitedFriends ("1");
		f.onFBRewardsPressed ();
		Assert.Equal (0, Gold);
		f.onFBLoginButtonPressed ();
		f.onFBRewardsPressed ();
		f.onFBRewardsPressed ();
		// Pressing twice pays friend 1 once, for 5 gold.
		Assert.Equal (5, Gold);
		FBDataManager.saveInvitedFriends ("3");
		FBDataManager.saveInvitedFriends ("7");
		f.onFBRewardsPressed ();
		// Only friend 3 adds 5; id 7 is not a friend and pays nothing, yet it stays stored.
		Assert.Equal (10, Gold);
		Assert.Equal ("10", f.rewardCash.text);
		Assert.True (Invited ("7"));
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void RewardPopupsShowOneAfterAnotherUntilTheListIsEmpty ()
	{
		FacebookButtonScript f = Panel ();
		f.onFBLoginButtonPressed ();
		FBDataManager.saveInvitedFriends ("1");
		FBDataManager.saveInvitedFriends ("2");
		f.onFBRewardsPressed ();
		Engine.Run (1.5f);
		Assert.Equal (Shown, f.RewardPopup.transform.localPosition);
		// The last stored friend is shown first, and each OK_Rewards moves on to the next.
		Assert.EndsWith ("for inviting F2 L2", f.rewardtext.text);
		f.OK_Rewards ();
		Engine.Run (3f);
		Assert.Equal (Shown, f.RewardPopup.transform.localPosition);
		Assert.EndsWith ("for inviting F1 L1", f.rewardtext.text);
		f.OK_Rewards ();
		Engine.Run (3f);
		// With the list empty, the popup returns to zero.
		Assert.Equal (Vector3.zero, f.RewardPopup.transform.localPosition);
		Assert.Empty (Engine.Errors);
	}

	[Fact]
	public void ShareLogsInFirstAndThenPosts ()
	{
		facebookshare s = Make<facebookshare> ("Share", f => { f.FB_Login_Button = Obj ("Login"); f.FB_share_Button = Obj ("ShareButton"); });
		s.OnFBSharePressed ();
		Assert.Empty (FB.Posts);
		s.updateButtons ();
		Assert.True (s.FB_Login_Button.activeSelf && !s.FB_share_Button.activeSelf);
		AssemblyCSharp.Scorecard.GetInstance ().AddXP (40);
		PlayerPreferenceManager.IncrementCurrentLevel (2);
		s.OnFBSharePressed ();
		Assert.True (FB.IsLoggedIn);
		// Sharing while logged out logs in first, then posts a feed with the score and level 3,
		// reached after two increments.
		Assert.Equal (new[] { "feed I scored 140 points at level 3!" }, FB.Posts);
		s.updateButtons ();
		Assert.True (!s.FB_Login_Button.activeSelf && s.FB_share_Button.activeSelf);
	}

	[Fact]
	public void RewardHandlerShowsTheRewardAndGiftsAndFriendListNamesRows ()
	{
		Panel ().onFBLoginButtonPressed ();
		RewardHandler r = Make<RewardHandler> ("Rewards", h => { h.rewardPerOneUser = 3; h.rewardCash = Text ("Cash"); });
		FBDataManager.saveInvitedFriends ("1");
		FBDataManager.saveInvitedFriends ("2");
		r.checkForRewards ();
		r.checkForRewards ();
		// Checking twice shows 6, which is 3 per friend paid once each, yet adds no gold.
		Assert.Equal ("6", r.rewardCash.text);
		Assert.Equal (0, Gold);
		r.sendGiftRequest ();
		Assert.Equal (new[] { "gift" }, FB.Posts);
		FriendList list = Make<FriendList> ("Friends");
		List<TextMesh> rows = Enumerable.Range (0, 3).Select (i => Make<InviteAbleFriend> ("Row", a => a.NameText = Text ("Name"), list.transform).NameText).ToList ();
		list.LoadFriendDetails (new List<Profile> { new Profile { FirstName = "A", LastName = "B" }, new Profile { FirstName = "C", LastName = "D" } });
		// Two profiles fill the first two rows, and the third row is cleared to empty.
		Assert.Equal (new[] { "A B", "C D", "" }, rows.Select (n => n.text));
	}
}
