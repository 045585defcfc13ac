/*
 * Workshop button handlers that forward weapon tab, weapon type, slot and buy or upgrade choices
 * to the WorkshopUIManager held in the field named UIManager, logging analytics for selections and
 * purchases; _UIManager is the separate screen manager. Play moves the helicopter group to
 * TweenPosition over 2 seconds, and when the move ends it either completes the tutorial and loads
 * the intermediate scene, or logs play, schedules the helicopter's return and opens level
 * selection or the energy warning.
 */
using UnityEngine;

public class WorkshopCallbacks : MonoBehaviour
{
	/// <summary>
	/// Stores a reference to the Transform, not a copy of its position; positionReset restores a
	/// fixed zero local position instead.
	/// </summary>
	private Transform OrignalPosition;
	public UIManager _UIManager;
	public WorkshopUIManager UIManager;
	public Transform TweenPosition;
	public GameObject HeliParent;

	public void OnBombSelected ()
	{
		UIManager.SelectOption (WorkshopUIManager.WorkshopOption.BOMB);
	}
	
	public void OnRocketSelected ()
	{
		UIManager.SelectOption (WorkshopUIManager.WorkshopOption.ROCKET);
	}
	
	public void OnCannonSelected ()
	{
		UIManager.SelectOption (WorkshopUIManager.WorkshopOption.CANNON);
	}
		
	public void OnExtraSlotSelected ()
	{
		UIManager.SelectOption (WorkshopUIManager.WorkshopOption.EXTRA_SLOT);
	}

	public void OnYellowCannonClicked ()
	{
		Debug.Log ("yellow");
		UIManager.SetCannon (WorkshopUIManager.CannonType.YELLOW);
		// Cannon selections log SelectCannon1 to SelectCannon4 in button order yellow, orange,
		// red, blue.
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "SelectCannon1");
	}
	
	public void OnOrangeCannonClicked ()
	{
		Debug.Log ("orange");
		UIManager.SetCannon (WorkshopUIManager.CannonType.ORANGE);
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "SelectCannon2");
	}
	
	public void OnRedCannonClicked ()
	{
		Debug.Log ("red");
		UIManager.SetCannon (WorkshopUIManager.CannonType.RED);
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "SelectCannon3");
	}
	
	public void OnBlueCannonClicked ()
	{
		Debug.Log ("blue");
		UIManager.SetCannon (WorkshopUIManager.CannonType.BLUE);
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "SelectCannon4");
	}
	
	public void OnCannonUpgradeButton ()
	{
		// The event name uses the saved cannon index plus one, so index 0 logs UpgradeCannon1; it
		// is read before the upgrade runs.
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "UpgradeCannon"+(PreferenceManager.GetCannonSelected()+1));
		UIManager.Upgradecannon ();
	}
	
	public void OnCannonBuyButton ()
	{
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Buy");
		UIManager.BuyCannon ();
	}
	
	public void OnStarterRocketClicked ()
	{
		Debug.Log ("Start");
		UIManager.SetRocket (WorkshopUIManager.RocketType.STARTER);
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "SelectRocketPod1");
	}
	
	public void OnIntermediateRocketClicked ()
	{
		Debug.Log ("Intermediate");
		UIManager.SetRocket (WorkshopUIManager.RocketType.INTERMEDIATE);
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "SelectRocketPod2");
	}
	
	public void OnAdvancedRocketClicked ()
	{	UnityEngine.Debug.Log("advanced");

		UIManager.SetRocket (WorkshopUIManager.RocketType.ADVANCED);
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "SelectRocketPod3");
	}
	
	public void OnExpertRocketClicked ()
	{
		UnityEngine.Debug.Log("expert");
		UIManager.SetRocket (WorkshopUIManager.RocketType.EXPERT);
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "SelectRocketPod4");
	}
	
	public void OnRocketUpgradeButton ()
	{
		Debug.Log("rocket upgrade");
		// Rocket upgrades follow the same one-based naming, read before UpgradeRocket runs.
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "UpgradeRocket"+(PreferenceManager.GetRocketSelected()+1));
		UIManager.UpgradeRocket ();
	}
	
	public void OnRocketBuyButton ()
	{	Debug.Log("rocket buy");
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Buy");
		UIManager.BuyRocket ();
	}
	
	public void OnSmallBombClicked ()
	{
		Debug.Log ("Small");
		UIManager.SetBomb (WorkshopUIManager.BombType.SMALL);
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "SelectBomb1");
	}
	
	public void OnMediumBombClicked ()
	{
		Debug.Log ("medium");
		UIManager.SetBomb (WorkshopUIManager.BombType.MEDIUM);
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "SelectBomb2");
	}
	
	public void OnLargeBombClicked ()
	{	Debug.Log ("large");

		UIManager.SetBomb (WorkshopUIManager.BombType.LARGE);
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "SelectBomb3");
	}	
	
	public void OnGiantBombClicked ()
	{
		Debug.Log ("giant");
		UIManager.SetBomb (WorkshopUIManager.BombType.GIANT);
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "SelectBomb4");
	}
	
	public void OnBombBuyButton ()
	{
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Buy");
		UIManager.BuyBomb ();
	}
	
	public void OnSlot1 ()
	{	Debug.Log("1");
		UIManager.SelectSlot (WorkshopUIManager.SlotType.SLOT1);
	}

	public void OnSlot2 ()
	{	Debug.Log("2");
		UIManager.SelectSlot (WorkshopUIManager.SlotType.SLOT2);
	}

	public void OnSlot3 ()
	{
		Debug.Log("3");
		UIManager.SelectSlot (WorkshopUIManager.SlotType.SLOT3);
	}

	public void OnSlot4 ()
	{
		Debug.Log("4");
		UIManager.SelectSlot (WorkshopUIManager.SlotType.SLOT4);
	}

	public void OnBombSlot ()
	{
		UIManager.SelectRocketBomb (WorkshopUIManager.ExtraSlot.BOMB);
	}
	
	public void OnRocketSlot ()
	{
		UIManager.SelectRocketBomb (WorkshopUIManager.ExtraSlot.ROCKET);
	}
	
	public void OnPlay()
	{
		OrignalPosition = HeliParent.transform;
		// The move is in world space to TweenPosition.position, while positionReset later restores
		// a local zero.
		LeanTween.move (HeliParent, TweenPosition.position, 2f).setOnComplete (onHeliTweenDone);
	}

	public void onHeliTweenDone ()
	{
		
		// The first completed play after the workshop tutorial marks both tutorials done, sets the
		// saved level to 2, spends fuel and loads the intermediate scene after 1 second instead of
		// showing level selection.
		if (!PlayerPreferenceManager.GetHasBeenThroughWorkshopTutorial()) {
			
			PlayerPreferenceManager.SetHasBeenThroughWorkshopTutorial(true);
			PlayerPreferenceManager.SetHasBeenThroughCompleteTutorial(true);
			PreferenceManager.SetLevel(2);
			
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.TutorialFlow, "PlayButton", "Splash");
			// On this path fuel is spent without the HasEnoughFuelToPlay check used on the normal
			// path.
			FuelManager.UseFuel();
			GameObject obj = GameObject.Find("Flare");
			if( obj != null) {
				
				// If present, Flare slides to local x -65 over 0.2 seconds after a 0.3 second
				// delay, finishing before the 1 second scene load.
				LeanTween.moveLocalX(obj,-65,0.2f).setDelay (0.3f);
			}
			// Invoke calls the method by name, so renaming LoadEpisode breaks this without a
			// compile error.
			Invoke("LoadEpisode", 1f);
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Play");
			
			// Returning here skips positionReset, so the helicopter stays at the tween target
			// until the scene changes.
			return;
		}
		
		//main game play flow has these, so appending to the common one
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Play");

		// The reset runs 2 seconds later so the helicopter is back in place when the workshop is
		// next shown, with or without the fuel to play.
		Invoke ("positionReset", 2f);

		// Without enough fuel, the energy warning shows instead of the level screen.
		if (FuelManager.HasEnoughFuelToPlay() == false) {
			// Looks the screen manager up in the scene instead of using _UIManager.
			FindObjectOfType<UIManager>().ShowEnergyWarning();
			return;
		}
			
		_UIManager.GotoLevelSelection();

		
	}

	private void positionReset()
	{
		// Zeroes the position relative to the parent, so the group's rest position must be the
		// parent's origin.
		HeliParent.transform.localPosition = new Vector3 (0, 0, 0);
	}
	
	public void LoadEpisode ()
	{
		// The scene is loaded by name and must be in the build settings for the load to succeed.
		Application.LoadLevel("IntermediateScene");
	}



}
