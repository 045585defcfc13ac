using UnityEngine;

/// <summary>
/// Plays the game's sound effects; Clips holds one clip per Constant.Sounds value, in its order.
/// </summary>
public class SoundManagerScript : MonoBehaviour {

	public AudioClip[] Clips;

	public void playSound (Constant.Sounds sound) {
		int i = (int)sound;
		if (!PlayerPreferenceManager.IsSoundOn () || Clips == null || i >= Clips.Length || Clips [i] == null)
			return;
		GetComponent<AudioSource> ().PlayOneShot (Clips [i]);
	}
}
