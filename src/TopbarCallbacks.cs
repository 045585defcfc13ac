/*
 * Top bar buttons: the cash and gold add buttons start a fresh analytics flow for the in-app store
 * and open the matching purchase screen, the energy button opens the refill warning, and back or
 * refill cancel return to the main menu.
 */
using UnityEngine;

public class TopbarCallbacks : MonoBehaviour {
	
	public UIManager _UIManager;
	public GameObject BackButton;
	
	public void OnCashAddButtonPressed () {
		// Resetting first makes each visit log a new flow that starts at IAPStore.
		GAEventLogger.ResetEventFlow(ref GAEventLogger.IAPStoreFlow);
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.IAPStoreFlow, "IAPStore");
		_UIManager.GotoCashPurchase();
	}
	
	public void OnGoldAddButtonPressed () {
		GAEventLogger.ResetEventFlow(ref GAEventLogger.IAPStoreFlow);
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.IAPStoreFlow, "IAPStore");
		_UIManager.GotoCoinPurchase();
	}
	
	public void OnEnergyAddButtonPressed () {
		_UIManager.ShowEnergyWarning();
	}
	
	public void OnBackButtonPressed () {
		_UIManager.GotoMainMenu();
	}
	
	public void OnRefillEnergyPositiveButtonPressed () {
	}
	
	public void OnRefillEnergyNegativeButtonPressed () {
		_UIManager.GotoMainMenu();
	}
	
	public void ShowBackButton (bool show) {
		BackButton.SetActive(show);
	}
}
