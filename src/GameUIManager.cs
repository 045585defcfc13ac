/*
 * Switches between overlay screens while remembering one current screen in Current. The Goto
 * methods hide that screen, show the shared background and the new screen, then record it; the
 * background is never recorded as Current, so switching screens leaves it showing.
 */
using UnityEngine;

public class GameUIManager : MonoBehaviour {

	public AppearDisappearScript Background;
	public AppearDisappearScript CashPurchaseView;
	public AppearDisappearScript CoinPurchaseView;
	public AppearDisappearScript EnergyRefillDialog;
	public AppearDisappearScript AchievementScreen;
	public AppearDisappearScript Topbar;
	private enum Screen{Background, CashPurchaseView, CoinPurchaseView, EnergyRefillDialog, AchievementScreen,Topbar,LevelScreen,None,Pause,GamePlay};
	/// <summary>
	/// Starts at None, which DisappearCurrent ignores, so the first switch hides nothing.
	/// </summary>
	private Screen Current = Screen.None;
	public AppearDisappearScript LevelScreen;
	public AppearDisappearScript PauseScreen;
	public bool shouldClearPrefs = false;
	// Use this for initialization
	void Start () {
		// Deletes every saved preference only when the inspector asks for it.
		if (shouldClearPrefs == true)
			PlayerPrefs.DeleteAll();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ShowTopbar()
	{
		Topbar.Appear();
	}

	/// <summary>
	/// Current is left as it was, so the next DisappearCurrent still targets the last recorded
	/// screen.
	/// </summary>
	public void GotoGamePlay()
	{
		PauseScreen.Disappear();
		Topbar.Disappear();
	}
	
	public void GotoCashPurchase()
	{
		DisappearCurrent();
		Background.Appear();
		CashPurchaseView.Appear();
		Current = Screen.CashPurchaseView;
	}

	/// <summary>
	/// Unlike the other Goto methods this does not hide the current screen, so pause opens over it.
	/// </summary>
	public void GotoPause()
	{
	   ShowTopbar();
		PauseScreen.Appear();
		Current = Screen.Pause;
	}
	
	
	public void GotoCoinPurchase()
	{
		DisappearCurrent();
		Background.Appear();
		CoinPurchaseView.Appear();
		Current = Screen.CoinPurchaseView;
	}

	public void GotoLevelSelection()
	{
		{
			DisappearCurrent();
			Background.Appear();
			LevelScreen.Appear();
			Current = Screen.LevelScreen;
		}
	}

	public void ShowEnergyWarning()
	{
		{
			DisappearCurrent();
			Background.Appear();
			EnergyRefillDialog.Appear();
			Current = Screen.EnergyRefillDialog;
		}
	}
	public void HideEnergyWarning()
	{
	}

	/// <summary>
	/// Does not show the background, unlike the other switches.
	/// </summary>
	public void ShowAchievement()
	{
		DisappearCurrent();
		AchievementScreen.Appear();
		Current = Screen.AchievementScreen;
	}

	public void DisappearCurrent()
	{
		// None and GamePlay have no case, so they hide nothing.
		switch (Current) {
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
				case Screen.Topbar:
				Topbar.Disappear();
				break;
				case Screen.LevelScreen:
				LevelScreen.Disappear();
				break;
				case Screen.Pause:
				PauseScreen.Disappear();
				break;
			
		}
	}
}
