/*
 * Main menu screen that, on appearing, activates only the helicopter object whose index matches
 * the saved selection, deactivates the rest, and switches the workshop manager to its helicopter
 * view.
 */
using UnityEngine;

public class MainMenuUIManager : UIManagerComponent {

	public WorkshopUIManager _WorkshopUIManager;
	public GameObject[] Helis;
	
	public override void OnAppear () {
		base.OnAppear();
		for (int i = 0; i < Helis.Length; i++) {
			if (i == (int)PlayerPreferenceManager.GetSelectedHelicopter()) {
				Helis[i].SetActive(true);
			} else {
				Helis[i].SetActive(false);
			}
		}
		_WorkshopUIManager.HeliView();
	}
	
	public override void OnDisappear () {
		base.OnDisappear();
	}
}
