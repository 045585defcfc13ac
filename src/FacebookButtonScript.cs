/*
 * Drives the Facebook panel buttons. On start it initializes FacebookManager if needed, slides the
 * panel closed, and shows either the login button or the invite, reward and logout buttons.
 * Pressing rewards fetches the friend list. For each friend whose id is marked invited, it clears
 * the mark, adds gold and queues that friend in RewardsList. The popup shows the newest queued
 * friend, and each OK removes that entry and shows the next one a second later.
 */
using UnityEngine;
using System.Collections;
using Facebook;
using System.Collections.Generic;

public class FacebookButtonScript : MonoBehaviour {

	public GameObject RewardPopup;
	public TextMesh rewardtext;
	public GameObject FB_Button_Logout, FB_Button, FB_Login_Button, FB_Invite_Button, FB_Reward_Button;

	/// <summary>
	/// Flipped, not set, by openFBPanel and closeFBPanel; onFBButtonPressed reads it to pick which
	/// one to call.
	/// </summary>
	bool isFBLoginPannelOpen = false;

	public Vector3 openPosition, closePosition;

	List<Profile> friendsList;

	List<Profile> RewardsList;
	/// <summary>
	/// Running total over every reward check this session, shown in rewardCash; gained covers only
	/// one check.
	/// </summary>
	int reward;
	public int rewardPerOneUser;
	public TextMesh rewardCash;
	// Use this for initialization
	void Start () {

		RewardsList = new List<Profile>();
		updateButtons ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void updateButtons()
	{

		FacebookManager fbMgr = FacebookManager.Instance;
		Debug.Log("fbMgr.InitCalled: "+fbMgr.InitCalled + " fbMgr.LoggedIn: "+fbMgr.LoggedIn);

		if(!fbMgr.InitCalled) 
		{
			// The same close-and-set-buttons steps run either in the Initialize callback or
			// directly once init has been called.
			fbMgr.Initialize( () => 
			                 {
				LeanTween.moveLocal(FB_Button,closePosition,0.5f);
				if(fbMgr.LoggedIn)
					disableLoginButton ();
				else
					enableLoginButton();
			});
		}
		else
		{
			LeanTween.moveLocal(FB_Button,closePosition,0.5f);
			if(fbMgr.LoggedIn)
				disableLoginButton ();
			else
				enableLoginButton();
		}	
	}

	public void enableLoginButton()
	{

		if(FB_Login_Button){
	        FB_Login_Button.SetActive(true);
		}
		if(FB_Invite_Button){
			FB_Invite_Button.SetActive(false);
		}
		if(FB_Reward_Button){
			FB_Reward_Button.SetActive(false);
		}
		if(FB_Button_Logout){
			FB_Button_Logout.SetActive(false);
		}
	}
	
	public void disableLoginButton()
	{
		if(FB_Login_Button){
			FB_Login_Button.SetActive(false);
		}
		if(FB_Invite_Button){
			FB_Invite_Button.SetActive(true);
		}
		if(FB_Reward_Button){
			FB_Reward_Button.SetActive(true);
		}
		if(FB_Button_Logout){
			FB_Button_Logout.SetActive(true);
		}
	}
	
	public void onFBButtonPressed()
	{
		if(isFBLoginPannelOpen)
			closeFBPanel ();
		else
			openFBPanel ();
	}

	public void openFBPanel()
	{
		LeanTween.moveLocal(FB_Button,openPosition,0.3f);
	    isFBLoginPannelOpen = !isFBLoginPannelOpen;
	}
	
	public void closeFBPanel()
	{
		LeanTween.moveLocal(FB_Button,closePosition,0.3f);
		isFBLoginPannelOpen = !isFBLoginPannelOpen;
	}
	
	public void onFBLoginButtonPressed()
	{
		// The failure callback ignores the reason, so a failed login leaves the buttons unchanged.
		FacebookManager.Instance.Login("public_profile,user_friends,publish_actions", () => 
		                              {
			if(FacebookManager.Instance.LoggedIn)
			{
				OnFacebookLogin();
			}
		},(reason) => 
		                              {
			
		});
	
	
	}
    /// <summary>
    /// Sets the same visibility as disableLoginButton but without null checks, so all four button
    /// fields must be assigned.
    /// </summary>
    void OnFacebookLogin()
	{
		Debug.Log("OnFacebookLogin");
		FB_Login_Button.SetActive(false);
		FB_Invite_Button.SetActive(true);
		FB_Button_Logout.SetActive(true);
		FB_Reward_Button.SetActive(true);
	}
	public void onFBInvitePressed()
	{
		if(FacebookManager.Instance.LoggedIn)
			FacebookManager.Instance.SendInvitations("Copter Battle 3D ! Download free!", "Select friends to invite.");
	}


	public void onFBRewardsPressed()
	{
		Debug.Log("onFBRewardsPressed");
		Debug.Log("FacebookManager.Instance.LoggedIn "+FacebookManager.Instance.LoggedIn);
		if(!FacebookManager.Instance.LoggedIn)
			return;
		FacebookManager.Instance.RequestFriends((List<Profile> value) =>
		{
			Debug.Log("* * * value.Count "+value.Count);
			foreach (Profile profile in value)
			{
			Debug.Log(" **************** ");
			Debug.Log(" ** profile.FirstName "+profile.FirstName);
			Debug.Log(" **************** ");
			}

			friendsList = value;
			int gained = 0;
			// Example: with rewardPerOneUser 5 and two marked friends, gained is 10 and both are
			// queued. Deleting each key stops a later check from rewarding them again.
			for(int i=0;i<friendsList.Count;i++)
			{
				if(FBDataManager.getInvitedFriends(friendsList[i].Id))
				{
			     PlayerPrefs.DeleteKey(friendsList[i].Id);
                         RewardsList.Add(friendsList[i]);
				 reward+=rewardPerOneUser;
				 gained+=rewardPerOneUser;
				}
			}
			PlayerPreferenceManager.AddGold(gained);
			showReward();
			if(rewardCash!=null){
				rewardCash.text = reward.ToString();
			}
		}, (string value) =>
		{
			Debug.LogError(value);
		});
	}

	void showReward()
	{
		if(RewardsList.Count>0)
		{
			RewardPopup.GetComponent<AppearDisappearScript>().Appear();
			// Shows the last entry, the friend added most recently.
			rewardtext.text        = "you have been rewarded 1 GOLD \n for inviting "+RewardsList[RewardsList.Count-1].FirstName+" "+RewardsList[RewardsList.Count-1].LastName;
		}
	}

	public void OK_Rewards()
	{
		RewardPopup.GetComponent<AppearDisappearScript>().Disappear();
		// Removes the friend just shown, so the next showReward displays the entry before it.
		RewardsList.Remove(RewardsList[RewardsList.Count-1]);
		StartCoroutine(showRewardAgain());
	}

	IEnumerator showRewardAgain()
	{
		// After one second the next queued friend is shown; showReward does nothing once
		// RewardsList is empty.
		yield return new WaitForSeconds(1.0f);
		showReward();
	}
}
