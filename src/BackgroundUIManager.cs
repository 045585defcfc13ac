/*
 * Background screen component whose appear and disappear hooks only call the base behaviour.
 */
using UnityEngine;

public class BackgroundUIManager : UIManagerComponent {
	
	public override void OnAppear () {
		base.OnAppear();
	}
	
	public override void OnDisappear () {
		base.OnDisappear();
	}
}
