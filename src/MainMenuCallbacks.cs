/*
 * Handles main menu button presses, logging each one to an analytics flow and sending the screen
 * manager to options, store, workshop or level selection. Play picks its destination from tutorial
 * progress: first-time players load a separate scene, players who are partway through get level
 * one enforced on the level screen, and all others go to the workshop.
 */
using UnityEngine;

public class MainMenuCallbacks : MonoBehaviour
{
	public UIManager _UIManager;
	
	public void OnMainMenuOptionsClicked () {
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Settings");
		_UIManager.ShowOptions();		
	}
	public void OnMainMenuOffersClicked () {
		
	}

	public void OnMainMenuPlayClicked () {
		//Start splash for the first time tutorial
		if (FindObjectOfType<MenusTutorialManager>().HasBeenThroughGamePlayTutorial == false) {
			// On the first-time path the Play highlight and the top bar back button are hidden
			// before the scene changes.
			FindObjectOfType<MenusTutorialManager>().PlayButtonEnforcer.SetActive(false);
			_UIManager.Topbar.GetComponentInChildren<TopbarCallbacks>().ShowBackButton(false);
			Application.LoadLevel("IntermediateScene");
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.TutorialFlow, "MissionsButton", "Splash");
		} else {
			
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Play");
			if (!PlayerPreferenceManager.GetHasBeenThroughCompleteTutorial()) {
				//i know for a fact hes never seen this before so let goto levels with one enforced
				FindObjectOfType<MenusTutorialManager>().EnforceLevelOneSelection();
				_UIManager.GotoLevelSelection();
			} else {
				GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "WorkShop");
				_UIManager.GotoWorkShop(true);
			}
		}
	}
	
	public void OnMainMenuStoreClicked () {
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "WeaponStore");
		_UIManager.GotoStore();
	}
	
	public void OnMainMenuWorkshopClicked () {
		
		// Entering the workshop from here hides its play button, while the Play path opens it
		// through GotoWorkShop(true).
		FindObjectOfType<WorkshopUIManager>().ShowPlayButton(false);
		// Until the workshop tutorial is done, its menu highlight is switched off and rocket
		// selection is enforced.
		if (!PlayerPreferenceManager.GetHasBeenThroughWorkshopTutorial()) {
			FindObjectOfType<MenusTutorialManager>().WorkshopButtonEnforcer.SetActive(false);
			FindObjectOfType<MenusTutorialManager>().EnforceRocket();
		}
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "WorkShop");
		_UIManager.GotoWorkshop();
		
	}
}
