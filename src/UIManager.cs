/*
 * Runs the menu and in-game UI as a one-at-a-time screen switch. Current tracks the visible
 * screen. Each Goto or Show method first calls DisappearCurrent to hide it, then shows its own
 * panels and sets Current. Previous records Pause or FailComplete when a purchase or energy dialog
 * opens over them, so that GotoMainMenu, which acts as "back" in a scene with no MainMenu, can
 * reopen that screen. The same component runs a once-per-second promo countdown coroutine, sends
 * Escape/Space to the top bar's back handler, and opens the matching purchase view when a store
 * purchase fails.
 */
using UnityEngine;
using System.Collections;

public class UIManager : MonoBehaviour {

	/// <summary>
	/// Used only for the Current and Previous bookkeeping. None means nothing is tracked, and
	/// DisappearCurrent then does nothing.
	/// </summary>
	enum Screen { MainMenu, Background, 
				  CashPurchaseView, CoinPurchaseView, 
				  EnergyRefillDialog, OptionsDialog, 
				  AchievementScreen, StoreScreen,
				  WorkshopScreen, Topbar, LevelScreen, None, FailComplete, Pause };
	
	public AppearDisappearScript MainMenu;
	public AppearDisappearScript Background;
	public AppearDisappearScript CashPurchaseView;
	public AppearDisappearScript CoinPurchaseView;
	public AppearDisappearScript EnergyRefillDialog;
	public AppearDisappearScript OptionsDialog;
	public AppearDisappearScript AchievementScreen;
	public AppearDisappearScript StoreScreen;
	public AppearDisappearScript WorkshopScreen;
	public AppearDisappearScript Topbar;
	public AppearDisappearScript LevelScreen;
	public AppearDisappearScript FailComplete;
	public AppearDisappearScript Pause;
	
	public FailCompleteUIManager _FailCompleteUIManager;
    public GameObject promoButton;
	
	public GameObject promoSticker;
    public GameObject label;
	
	/// <summary>
	/// This is the fallback value; SetPromoButton overwrites it from the stored promo end time.
	/// </summary>
	private int promoTimer = 43200;	// 12 hours
	
	/// <summary>
	/// Current is what DisappearCurrent will hide. Previous is what GotoMainMenu reopens in the
	/// gameplay scene.
	/// </summary>
	private Screen Current = Screen.None;
	private Screen Previous = Screen.None;
	
	public bool IgnoreInput = false; // Use this when animating to bypass input controls...
	
	// Use this for initialization
	void Start () {	
		disablepromoButton();
		// Clears any zero time scale left by a pause before this scene loaded.
		Time.timeScale = 1;
		if(this.MainMenu != null)
		{
			ShowTopbar();
		}
		
		if(this.MainMenu != null)
		{
			// The MainMenu reference marks the menu scene; without it, the UI starts with Current
			// = None.
			this.GotoMainMenu();
		}
		
		SetPromoButton();
	}
	
	public void disablepromoButton()
	{
		if (PlayerPreferenceManager.IsHeliBought(StoreUIManager.StoreHeliType.KAWASAKI))
		{
			Debug.LogError("Disabling Promo");
			if(promoButton != null)
				promoButton.SetActive(false);
		}	
	}
	
	public void SetPromoButton()
	{
        if(PlayerPreferenceManager.getOneTimeChopperOfferTried() && !PlayerPreferenceManager.IsHeliBought(StoreUIManager.StoreHeliType.KAWASAKI))
        {
			// Seconds left are the stored end time minus now, with the fraction truncated; a past
			// end time gives zero or a negative value.
			promoTimer = (int)(PreferenceManager.getPromoTimer() - System.DateTime.Now).TotalSeconds; 
            if(promoTimer > 0 && !PlayerPreferenceManager.IsHeliBought(StoreUIManager.StoreHeliType.KAWASAKI))
            {
                if (promoButton != null)
				{
					promoButton.GetComponent<tk2dButton>().targetObject = this.gameObject;
                    promoButton.SetActive(true);
                    label.SetActive(true);
				}
					
                if (promoSticker != null)
                    promoSticker.SetActive(true);

                // Started by name so that StopCoroutine("timer") in the other branch can stop it.
                StartCoroutine("timer");
            }
		}
        else
        {
			if(promoButton != null)
			{
				promoButton.GetComponent<tk2dButton>().targetObject = this.gameObject;
				promoButton.SetActive(false);
                label.SetActive(false);
			}
				
            if (promoSticker != null)
                promoSticker.SetActive(false);

            StopCoroutine("timer");
        }
	}

    private IEnumerator timer()
    {
        while (true)
        {
			yield return new WaitForSeconds(1);
			// Counts down from the value computed in SetPromoButton, one per real wait of a
			// second.
			promoTimer--;
			
			// Worked example: 3725 seconds gives hours 1, min 2, sec 5, and the label reads
			// "01:02:05".
			int t = promoTimer;         
			int hours   = t/3600;         
			t = t%3600;         
			int min  = t/60;         
			int sec  = t%60;

            if (promoButton != null)
            {
				promoButton.GetComponentInChildren<TextMesh>().text = hours.ToString("D2") + ":" + min.ToString("D2") + ":" + sec.ToString("D2");
            }
			
			if(promoTimer <= 0)
			{
				// When time runs out, the store screen, if present, refreshes its offer data
				// before the promo UI hides.
				StoreUIManager storeUImanager = GameObject.FindObjectOfType<StoreUIManager>();
				
				if (storeUImanager != null)
				{
					storeUImanager.UpdateAttributes();
				}
					
				if (promoButton != null)
				{
					promoButton.SetActive(false);
                    label.SetActive(false);
				}
					
                if (promoSticker != null)
                    promoSticker.SetActive(false);

				break;
			}
            
        }

    }
	// Update is called once per frame
	void Update ()
	{

		if(this.Current == Screen.MainMenu)
		{
			// While a menu animation runs, key presses at the main menu are dropped.
			if(this.IgnoreInput) return;
			
			if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Space))
			{
				if(PlayerPreferenceManager.GetHasBeenThroughWorkshopTutorial()) 
				{
					// This means that he/she is at the main menu 
					if(this.Current == Screen.MainMenu)
						Application.Quit ();
	
					this.GotoMainMenu();
				}
			}
		}
		else if(this.Current != Screen.FailComplete)
		{
			if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Space))
			{
				if(PlayerPreferenceManager.GetHasBeenThroughWorkshopTutorial())
				{
					// In a scene without the camera controller, back always works. In gameplay, it
					// works only after the level has started.
					if(GameObject.FindObjectOfType<NewCameraController>() == null)
					{
						Topbar.GetComponentInChildren<TopbarCallbacks>().OnBackButtonPressed();
						return;
					}
					else {
						if(GameObject.FindObjectOfType<NewCameraController>().LevelStarted)
						{
							Topbar.GetComponentInChildren<TopbarCallbacks>().OnBackButtonPressed();
							return;
						}
					}
				}
			}
		}
		
		
		// Each back call above returns, so one press sends one back call.
		if(Constant.GAME_TIMESCALE == 1)
		{
			if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Space))
			{
				PauseScript pauseScript = GameObject.FindObjectOfType<PauseScript>();
				
				// This path needs a PauseScript in the scene before it forwards back.
				if(pauseScript != null)
				{
					if(GameObject.FindObjectOfType<NewCameraController>() == null)
					{
						Topbar.GetComponentInChildren<TopbarCallbacks>().OnBackButtonPressed();
						return;
					}
					else {
						if(GameObject.FindObjectOfType<NewCameraController>().LevelStarted)
						{
							Topbar.GetComponentInChildren<TopbarCallbacks>().OnBackButtonPressed();
							return;
						}
					}
				}
			}
		}
		
		if(Constant.IsShowingPause)
		{
			if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Space))
			{
				// While the pause panel is showing, back goes straight to the top bar handler,
				// with no tutorial or level check.
				Topbar.GetComponentInChildren<TopbarCallbacks>().OnBackButtonPressed();
			}
		}
	}
	
	public void ShowTopbar()
	{
		Topbar.Appear();
	}
	
	public void GotoMainMenu()
	{
		Topbar.GetComponentInChildren<TopbarCallbacks>().ShowBackButton(false);
		
		if (this.MainMenu != null) 
		{
			// A flag set elsewhere sends the player straight to level select; it is cleared so the
			// jump happens once.
			if (PreferenceManager.GetJumpToLevelScreen())
			{
				Current = Screen.LevelScreen;
				GotoLevelSelection();
				
				PreferenceManager.SetJumpToLevelScreen(false);
			}
			else
			{
				DisappearCurrent();
				this.Background.Disappear();
				MainMenu.Appear();
				Current = Screen.MainMenu;
			}
		}
		else 
		{
			// In gameplay, back is ignored on the result screen.
			if(this.Current == Screen.FailComplete)
				return;
			
			if(this.Current == Screen.Pause)
			{
				// Leaving the pause screen resumes the game before it hides.
				Pause.gameObject.GetComponent<PauseCallbacks>().OnResume();
			}
			
			DisappearCurrent();
			if(this.Previous == Screen.None)
			{
				// With no screen to return to, the top bar also hides, which hands the view back
				// to gameplay.
				Topbar.Disappear();
			}
			else
			{
				switch(this.Previous)
				{
				case Screen.Pause:
					this.GotoPause();
					break;
				case Screen.FailComplete:
					this.GotoFailComplete();
					break;
				default:
					break;
				}
			}
			
		}
	}
	
	public void GotoCashPurchase()
	{
		// Only Pause and FailComplete are remembered, so closing the purchase view returns there;
		// from other screens Previous stays as it was.
		if(this.Current == Screen.Pause || this.Current == Screen.FailComplete)
		{
			this.Previous = this.Current;
		}
		
		DisappearCurrent();
		
		Background.Appear();
		Topbar.Appear();
		Topbar.GetComponentInChildren<TopbarCallbacks>().ShowBackButton(true); 
		
		CashPurchaseView.Appear();
		
		Current = Screen.CashPurchaseView;
		
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.IAPStoreFlow,"AddCash","IAPStore");

	}
	
	public void GotoCoinPurchase()
	{
		
		if(this.Current == Screen.Pause || this.Current == Screen.FailComplete)
		{
			this.Previous = this.Current;
		}
		
		DisappearCurrent();
		
		Background.Appear();
		Topbar.Appear();
		Topbar.GetComponentInChildren<TopbarCallbacks>().ShowBackButton(true); 
		CoinPurchaseView.Appear();
		
		Current = Screen.CoinPurchaseView;
		
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.IAPStoreFlow,"AddGold", "IAPStore");
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.OneTimeOfferFlow, "AddGold", "IAPStore");
	}
	
	public void GotoLevelSelection()
	{	
		Topbar.GetComponentInChildren<TopbarCallbacks>().ShowBackButton(true); 
		
		// Scrolls to and refreshes the level buttons before the screen is shown.
		LevelScreen.GetComponentInChildren<LevelsScroll>().ScrollToCurrentLevel();
		LevelScreen.GetComponentInChildren<LevelButtonsInitializer>().Refresh();
		
		DisappearCurrent();
		
		Background.Appear();
		Topbar.GetComponentInChildren<TopbarCallbacks>().ShowBackButton(true); 
		LevelScreen.Appear();
		

		Current = Screen.LevelScreen;
		
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "MissionScreen");
	}
	
	public void ShowOptions()
	{
		DisappearCurrent();	
		Background.Appear();
		Topbar.GetComponentInChildren<TopbarCallbacks>().ShowBackButton(true); 
		OptionsDialog.Appear();
		Current = Screen.OptionsDialog;
	}
	
	public void ShowEnergyWarning()
	{
		if(this.Current == Screen.Pause || this.Current == Screen.FailComplete)
		{
			this.Previous = this.Current;
		}
		
		DisappearCurrent();
		Background.Appear();
		Topbar.GetComponentInChildren<TopbarCallbacks>().ShowBackButton(true); 
		EnergyRefillDialog.Appear();
		Current = Screen.EnergyRefillDialog;
		
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "AddEnergy");
	}
	
	public void HideEnergyWarning()
	{
	}
	
	public void ShowAchievement()
	{
		DisappearCurrent();
		AchievementScreen.Appear();
		Current = Screen.AchievementScreen;
	}
	
	public void GotoStore()
	{
		DisappearCurrent();
		StoreScreen.Appear();
		Current = Screen.StoreScreen;
		Topbar.GetComponentInChildren<TopbarCallbacks>().ShowBackButton(true); 
		
		AdManager.ShowPHContent("store_open");
	}
	
	public void GotoWorkshop()
	{
		DisappearCurrent();
		Background.Disappear();
		WorkshopScreen.Appear();
		Topbar.GetComponentInChildren<TopbarCallbacks>().ShowBackButton(true);  
		Current = Screen.WorkshopScreen;
	}
	
	public void GotoWorkShop(bool HasPlayButton) 
	{
		DisappearCurrent();
		Background.Disappear();
		WorkshopScreen.Appear();
		Topbar.GetComponentInChildren<TopbarCallbacks>().ShowBackButton(true);
		WorkshopScreen.GetComponent<WorkshopUIManager>().ShowPlayButton(HasPlayButton);
		Current = Screen.WorkshopScreen;
	}
	
	public void GotoPause()
	{
		Background.Disappear();
		DisappearCurrent();
		AppearDisappearScript currentScript = Pause.GetComponent<AppearDisappearScript>();
		// The pause panel slides to its first target on estimated time, so it still moves after
		// the time scale drops to 0 on the next line.
		LeanTween.moveLocal(Pause.gameObject, currentScript.positionTarget[0], 0.5f).setOnComplete(onPauseAppear).setUseEstimatedTime(true);
		Time.timeScale = 0;
		Constant.IsShowingPause = true;
		// Stops tilt steering while paused. This needs a GameObject tagged "CameraHolder" with a
		// NewCameraController.
		GameObject.FindGameObjectWithTag("CameraHolder").GetComponent<NewCameraController>().LevelStarted = false;
		Pause.gameObject.GetComponent<PauseCallbacks>().UpdateUI();

		Current = Screen.Pause;
		// Clears Previous so back from the pause menu does not reopen an older screen.
		Previous = Screen.None;
	}
	
	private void onPauseAppear()
	{
		Pause.GetComponent<UIManagerComponent>().OnAppear();
	}
	
	private void onPauseDisappear()
	{
		Pause.GetComponent<UIManagerComponent>().OnDisappear();
	}
	public void GotoFailComplete(int mission, int destruction, int moneyItem, int weaponsCost,int xp, int gold, int cash,FailCompleteUIManager.WinFailContext context)
	{
		Background.Disappear();
		DisappearCurrent();
		FailComplete.gameObject.SetActive(true);
		FailComplete.Appear();
		Current = Screen.FailComplete;
		// A fresh result clears Previous, as GotoPause does.
		Previous = Screen.None;
		
		//Save the Cash, gold and xp here before proceeding to update Labels
		PlayerPreferenceManager.AddCash(cash);
		PlayerPreferenceManager.AddGold(gold);
		if(context == FailCompleteUIManager.WinFailContext.WIN)
		{
			if(PlayerPreferenceManager.GetHasBeenThroughWorkshopTutorial())
			{
				 PlayerPreferenceManager.IncrementCurrentXP(xp);
				// A level unlocks only when the level played is the highest one unlocked and not
				// the last. For example, with the current level 3, the saved level 3 and 10 total
				// levels, the saved level becomes 4 and 4 is submitted. Replaying level 2 unlocks
				// nothing.
				if (Constant.CURRENT_LVL == PreferenceManager.GetLevel() && Constant.CURRENT_LVL < Constant.TOTAL_LEVELS)
				{
					PreferenceManager.SetLevel(PreferenceManager.GetLevel() + 1);
					PlayServicesManager.SubmitScore(PreferenceManager.GetLevel(), "YOUR_LEADERBOARD_ID");
                }
			}
		}
		
		// Undoes the zero time scale set by GotoPause.
		Time.timeScale = Constant.GAME_TIMESCALE;
		if(context == FailCompleteUIManager.WinFailContext.WIN)
		{
			_FailCompleteUIManager.UpdateUI(mission,destruction,moneyItem,weaponsCost,xp,gold,cash,context);
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.TutorialFlow, 
				string.Format("Mission{0}CompleteDialogue", Constant.CURRENT_LVL), "Splash");
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, 
				string.Format("Mission{0}CompleteDialogue", Constant.CURRENT_LVL));
			GAEventLogger.LogDesignEvent(string.Format("Mission{0}:Success",Constant.CURRENT_LVL));
		}
		else
		{
			// On failure the mission reward shown is 0; the other figures pass through unchanged.
			_FailCompleteUIManager.UpdateUI(0,destruction,moneyItem,weaponsCost,xp,gold,cash,context);
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.TutorialFlow, 
				string.Format("Mission{0}FailDialogue", Constant.CURRENT_LVL), "Splash");
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, 
				string.Format("Mission{0}FailDialogue", Constant.CURRENT_LVL));
			
			GAEventLogger.LogDesignEvent(string.Format("Mission{0}:Fail",Constant.CURRENT_LVL));
		}
		
	}
	
	/// <summary>
	/// Reopens the result screen with no rewards or logging; GotoMainMenu uses it to return from a
	/// dialog.
	/// </summary>
	public void GotoFailComplete()
	{
		Topbar.GetComponentInChildren<TopbarCallbacks>().ShowBackButton(false); 
		Background.Disappear();
		DisappearCurrent();
		FailComplete.gameObject.SetActive(true);
		FailComplete.Appear();
		Topbar.Appear();
		Current = Screen.FailComplete;
		Previous = Screen.None;
	}
	
	public void GotoGamePlay()
	{
		DisappearCurrent();
		Topbar.Disappear();

	}
	
	/// <summary>
	/// Only hides the panel; it never changes Current, so each caller must set Current itself.
	/// </summary>
	public void DisappearCurrent()
	{
		switch(Current)
		{
		case Screen.AchievementScreen:
			AchievementScreen.Disappear();
			break;
		case Screen.Background:
			Background.Disappear();
			break;
		case Screen.CashPurchaseView:
			CashPurchaseView.Disappear();
			break;
		case Screen.CoinPurchaseView:
			CoinPurchaseView.Disappear();
			break;
		case Screen.EnergyRefillDialog:
			EnergyRefillDialog.Disappear();
			break;
		case Screen.MainMenu:
			MainMenu.Disappear();
			break;
		case Screen.None:
			break;
		case Screen.OptionsDialog:
			OptionsDialog.Disappear();
			break;
		case Screen.StoreScreen:
			StoreScreen.Disappear();
			break;
		case Screen.Topbar:
			Topbar.Disappear();
			break;
		case Screen.WorkshopScreen:
			WorkshopScreen.Disappear();
			break;
		case Screen.LevelScreen:
			LevelScreen.Disappear();
			break;
		case Screen.Pause:
			AppearDisappearScript currentScript = Pause.GetComponent<AppearDisappearScript>();
			// The pause panel slides out to its second target instead of calling Disappear, and
			// notifies its component when the slide ends.
			LeanTween.moveLocal(Pause.gameObject, currentScript.positionTarget[1], 0.5f).setOnComplete(onPauseDisappear).setUseEstimatedTime(true);
			break;
		case Screen.FailComplete:
			FailComplete.Disappear();
			break;
		default:
			break;
		}
	}

    void OnEnable()
    {
        // Subscribes to a static event while enabled and unsubscribes in OnDisable, so a disabled
        // or destroyed manager is not called.
        InAppHandler.PurchaseFailed += OnPurchaseFailed;
    }

    void OnDisable()
    {
        InAppHandler.PurchaseFailed -= OnPurchaseFailed;
    }

    void OnPurchaseFailed(InAppHandler.Currency currency)
    {
        // Cash failures open the cash view, and every other currency opens the coin view.
        if (currency == InAppHandler.Currency.CASH)
        {
            GotoCashPurchase();
        }
        else
        {
            GotoCoinPurchase();
        }
    }
}
