/*
 * Writes the PlayerEntity's bomb count into bombText at start and on each updateBombText call.
 */
using UnityEngine;

public class HUDHandler : MonoBehaviour {
	public TextMesh bombText;

	void Start () {
		updateBombText();
	}

	public void updateBombText () {
		PlayerEntity player = FindObjectOfType<PlayerEntity>();
		if (player != null) {
			bombText.text = player.GetBombCount().ToString();
		}
	}
}
