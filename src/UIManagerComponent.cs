using UnityEngine;

/// <summary>
/// A menu panel told by AppearDisappearScript and UIManager when it has appeared or disappeared.
/// </summary>
public class UIManagerComponent : MonoBehaviour {

	public virtual void OnAppear () {
	}

	public virtual void OnDisappear () {
	}
}
