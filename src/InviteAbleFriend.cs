using UnityEngine;
using Facebook;

/// <summary>
/// One row of the friend list, showing a friend's name.
/// </summary>
public class InviteAbleFriend : MonoBehaviour {

	public TextMesh NameText;

	public void loadData (Profile profile) {
		NameText.text = profile.FirstName + " " + profile.LastName;
	}
}
