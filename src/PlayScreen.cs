/*
 * Sets Constant's episode and level, then loads the SceneEp scene for that episode.
 */
using UnityEngine;

public class PlayScreen : MonoBehaviour {

	public void LoadLevel (int episode, int level) {
		Constant.CURRENT_EP = episode;
		Constant.CURRENT_LVL = level;
		Application.LoadLevel ("SceneEp" + episode);
	}
}
