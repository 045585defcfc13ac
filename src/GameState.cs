/*
 * A persistent object that, on Awake, can wipe saved preferences, activates Google Play Games,
 * starts the login coroutine and requests the first interstitial. On later resumes it shows the
 * Upsight game-resume placement on every other resume once startup is over.
 */
using UnityEngine;
using System.Collections;
using GooglePlayGames;
using GooglePlayGames.BasicApi;



public class GameState : MonoBehaviour {

	private const float INIT_TIME = 25.0f;
	private bool doneInit = false;
	private bool shownOnce = false;
	public bool shouldClearPrefs = false;

	void Awake()
	{
		// Deletes every PlayerPrefs key before anything else reads it.
		if (shouldClearPrefs == true)
			PlayerPrefs.DeleteAll ();

		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();
		DontDestroyOnLoad(gameObject);
		StartCoroutine("LoginPlayServices");
		AdManager.RequestAdMobInterstitial ();
	}

	IEnumerator LoginPlayServices()
	{
		yield return new WaitForFixedUpdate();
	}
	
	public void OnLoadAC(UnityEngine.SocialPlatforms.IAchievement[] achievements)
	{
		Debug.Log("GPGUI: Loaded Achievements: " + achievements.Length);
	}

	void OnEnable()
	{
		Debug.Log("*********Enable");
	}

	void OnDisable()
	{
		
	}

	void onAdLoaded(System.Object sender, System.EventArgs args){
		print("HandleAdLoaded event received.");
	}

	void OnApplicationPause(bool pauseStatus)
	{
		// Pause events in the first 25 seconds of real time are ignored completely.
		if(Time.realtimeSinceStartup < INIT_TIME)
		{
			Debug.Log("returning, realtime is : " + Time.realtimeSinceStartup );
			return;
		}

		// The first pause event after that only sets doneInit, so no placement is shown for it.
		if(!doneInit)
		{
			doneInit = true;
		}
		else if(doneInit && pauseStatus == false)
		{
			// shownOnce flips on each resume: the first shows the placement, the second skips it,
			// the third shows it again. Pausing itself changes nothing.
			if(!shownOnce)
			{
				shownOnce = true;
				AdManager.ShowPHContent(AdManager.PH_GAMERESUME);
			}
			else
			{
				shownOnce = false;
			}
		}
	}

	void Update () {
	
	}
}
