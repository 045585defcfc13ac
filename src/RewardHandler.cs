/*
 * Looks up which of the logged-in user's friends are marked invited in PlayerPrefs. It clears each
 * mark and adds rewardPerOneUser to a running reward shown in rewardCash, but unlike the button
 * script it adds no gold. sendGiftRequest asks FacebookManager to send a gift and only logs
 * failures.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using Facebook;

public class RewardHandler : MonoBehaviour {
	
	List<Profile> friendsList;

	int reward;
	public int rewardPerOneUser;
	public TextMesh rewardCash;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void checkForRewards()
	{
		if(!FacebookManager.Instance.LoggedIn)
			return;
		FacebookManager.Instance.RequestFriends((List<Profile> value) =>
                                                {
			friendsList = value;
			for(int i=0;i<friendsList.Count;i++)
			{
				if(FBDataManager.getInvitedFriends(friendsList[i].Id))
				{
					PlayerPrefs.DeleteKey(friendsList[i].Id);
					reward+=rewardPerOneUser;
				}
			}
			if(rewardCash!=null){
				rewardCash.text = reward.ToString();
			}
		}, (string value) =>
		{
			Debug.LogError(value);
		});
	}

	public void sendGiftRequest()
	{
		FacebookManager.Instance.sendGift(() =>{

		},(string reason) =>{
			Debug.LogError(reason);
		});
	}

}
