using UnityEngine;

public class SplashScript : MonoBehaviour {

	public FuelManager _FuelManager;

	/// <summary>
	/// Startup scene that fills fuel on first launch, shows the launch content, caps the frame rate
	/// at 60, logs analytics flow steps and then loads "Menus".
	/// </summary>
	void Start () {
		Input.multiTouchEnabled = true;

	    if (PlayerPreferenceManager.GetIsFirstLaunch ()) {
				_FuelManager.FillFuelInstanceBased();
				// The first-launch flag is cleared right after filling, so the free fuel is
				// granted once.
				PlayerPreferenceManager.SetIsFirstLaunch(false);
		}

		AdManager.ShowPHContent("game_launch");

		Application.targetFrameRate = 60;

		// The tutorial flow is logged only for players who have not finished the gameplay
		// tutorial.
		if(!PlayerPreferenceManager.GetHasBeenThroughGamePlayTutorial()){
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.TutorialFlow,"Splash");
		}

		GAEventLogger.AppendAndLogEvent (ref GAEventLogger.MainGameFlow, "Splash");
		GAEventLogger.AppendAndLogEvent (ref GAEventLogger.MainGameFlow, "MainScreen");

		Application.LoadLevel ("Menus");
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
