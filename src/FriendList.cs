using UnityEngine;
using System.Collections.Generic;
using Facebook;

public class FriendList : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Child i gets profile i, so there must be at least as many children as profiles or GetChild
	/// throws.
	/// </summary>
	public void LoadFriendDetails(List<Profile> value)
	{

		for(int i=0;i<value.Count;i++)
		{
			if(transform.GetChild(i).GetComponent<InviteAbleFriend>()!=null)
				transform.GetChild(i).GetComponent<InviteAbleFriend>().loadData(value[i]);
		}
	
	}

}
