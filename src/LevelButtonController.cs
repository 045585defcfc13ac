/*
 * Shows a level button as played, current or locked against the saved level, and on tap starts
 * that level: it sets Constant.CURRENT_LVL, spends fuel, requests an interstitial ad and loads
 * IntermediateScene one second later.
 */
using UnityEngine;

public class LevelButtonController : MonoBehaviour
{
	public int level = 1;
	public string message = "Kill 2 Dragons.";
	public int reward = 10;
	public bool isSniperLevel = true;
	public int xp;
	public GameObject playedState;
	public GameObject currentState;
	public GameObject lockedState;
	private LevelButtonsInitializer initHandler;
	private UIManager _UIManager;

	public void init(int levelCurrent,LevelButtonsInitializer initalizer)
	{
		initHandler = initalizer;
		_UIManager = FindObjectOfType (typeof(UIManager)) as UIManager;
		Debug.Log ("Level:" + levelCurrent);

		// With levelCurrent 5, a button for level 3 shows played, 5 shows current and 7 shows
		// locked.
		if (level == levelCurrent) 
		{
			currentState.SetActive(true);
			playedState.SetActive(false);
			lockedState.SetActive(false);
		}
		else if(level<levelCurrent)
		{
			currentState.SetActive(false);
			playedState.SetActive(true);
			lockedState.SetActive(false);
		}
		else
		{
			currentState.SetActive(false);
			playedState.SetActive(false);
			lockedState.SetActive(true);
		}
	}

	public void OnLevelSelected()
	{
		// The very first tap marks the tutorial complete and loads the level without a fuel check
		// or fuel use.
		if (!PlayerPreferenceManager.GetHasBeenThroughCompleteTutorial ()) {
						PlayerPreferenceManager.SetHasBeenThroughCompleteTutorial (true);

						Constant.CURRENT_LVL = level;
						Invoke ("LoadEpisode", 1f);
						return;
				}
		// Fuel is checked only after the workshop tutorial; without enough fuel the energy warning
		// appears and CURRENT_LVL is left unchanged.
		if (PlayerPreferenceManager.GetHasBeenThroughWorkshopTutorial () && (!FuelManager.HasEnoughFuelToPlay())) {
						FindObjectOfType<UIManager> ().ShowEnergyWarning ();
						return;
				}
		Constant.CURRENT_LVL = level;

		FindObjectOfType<WorkshopUIManager> ().ShowPlayButton (true);

		GAEventLogger.AppendAndLogEvent (ref GAEventLogger.MainGameFlow, "Mission" + level);

		FuelManager.UseFuel(); 
		GameObject flare = GameObject.Find ("Flare");
		if (flare != null)
		{
			LeanTween.moveLocalX(flare,-65.0f, 0.2f).setDelay(0.3f);
			
		}

		AdManager.RequestAdMobInterstitial ();
		Invoke ("LoadEpisode", 1f);

	}

	public void LoadEpisode()
	{
		Application.LoadLevel ("IntermediateScene");
	}


}
