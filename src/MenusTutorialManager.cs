using UnityEngine;

/// <summary>
/// Pointers that lead a new player through the menus until the tutorials are done.
/// </summary>
public class MenusTutorialManager : MonoBehaviour {

	public GameObject PlayButtonEnforcer;
	public GameObject WorkshopButtonEnforcer;
	public GameObject LevelOneEnforcer;
	public GameObject RocketEnforcer;

	public bool HasBeenThroughGamePlayTutorial {
		get { return PlayerPreferenceManager.GetHasBeenThroughGamePlayTutorial (); }
	}

	void Start () {
		PlayButtonEnforcer.SetActive (!HasBeenThroughGamePlayTutorial);
		WorkshopButtonEnforcer.SetActive (!PlayerPreferenceManager.GetHasBeenThroughWorkshopTutorial ());
	}

	public void EnforceLevelOneSelection () {
		LevelOneEnforcer.SetActive (true);
	}

	public void EnforceRocket () {
		RocketEnforcer.SetActive (true);
	}
}
