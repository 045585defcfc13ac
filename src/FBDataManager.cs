/*
 * Marks a friend id as invited by storing 1 under that id in PlayerPrefs, and checks for that
 * mark.
 */
using UnityEngine;

public class FBDataManager {

	public FBDataManager()
	{

	}

	public static void saveInvitedFriends(string friendId)
	{
		PlayerPrefs.SetInt(friendId,1);
	}

	public static bool getInvitedFriends(string friendId)
	{
		if(PlayerPrefs.GetInt(friendId,0)==1)
			return true;
		return false;
	}

}
