using UnityEngine;

/// <summary>
/// Slides the level list along x so that the button of the current level sits at CenterX (world).
/// </summary>
public class LevelsScroll : MonoBehaviour {

	public float CenterX;

	public void ScrollToCurrentLevel () {
		int level = PreferenceManager.GetLevel ();
		LevelButtonController target = null;
		// The highest button not above the saved level, so a finished list stays on its last one.
		foreach (LevelButtonController button in GetComponentsInChildren<LevelButtonController> ()) {
			if (button.level <= level && (target == null || button.level > target.level))
				target = button;
		}
		if (target != null)
			transform.position += new Vector3 (CenterX - target.transform.position.x, 0f, 0f);
	}
}
