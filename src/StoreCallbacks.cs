/*
 * Forwards store button presses to StoreUIManager: four handlers pick a helicopter type, and Buy
 * and Select each log an analytics event before delegating the action.
 */
using UnityEngine;

public class StoreCallbacks : MonoBehaviour {
	
	public UIManager _UIManager;
	public StoreUIManager _StoreUIManager;
	
	void Start () { }
	
	public void OnKawasakiSelected () {
		_StoreUIManager.SelectHeli(StoreUIManager.StoreHeliType.KAWASAKI);
	}
	
	public void OnHindSelected () {
		_StoreUIManager.SelectHeli(StoreUIManager.StoreHeliType.HIND);
	}
	
	public void OnApacheSelected () {
		_StoreUIManager.SelectHeli(StoreUIManager.StoreHeliType.APACHE);
	}
	
	public void OnLittlebirdSelected () {
		_StoreUIManager.SelectHeli(StoreUIManager.StoreHeliType.LITTLEBIRD);
	}
	
	public void OnBuyButtonClicked () {
		// The event is logged before the purchase attempt, so it counts presses, not completed
		// buys.
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Buy");
		_StoreUIManager.Buy();
	}
	
	public void OnSelectClicked () {
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "SelectButton");
		_StoreUIManager.Select();
	}
}
