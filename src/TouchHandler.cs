/*
 * Polls the left mouse button each frame and passes press, drag and release to virtual hooks for
 * subclasses. The base hooks do nothing.
 */
using UnityEngine;

public enum ScreenTouchType {
	Mouse
}

/// <summary>
/// Turns the mouse (button 0) into touch callbacks in screen coordinates; durations are in real
/// seconds since the touch started.
/// </summary>
public class TouchHandler : MonoBehaviour {

	protected Camera cam;
	Vector3 lastPosition;
	float startTime;

	protected virtual void Update () {
		Vector3 position = Input.mousePosition;
		float duration = Time.realtimeSinceStartup - startTime;
		if (Input.GetMouseButtonDown (0)) {
			startTime = Time.realtimeSinceStartup;
			lastPosition = position;
			OnTouchStart (position, ScreenTouchType.Mouse);
		} else if (Input.GetMouseButton (0) && position != lastPosition) {
			OnTouchMoved (position, position - lastPosition, duration, ScreenTouchType.Mouse);
			lastPosition = position;
		}
		// This is checked apart from the press, so a click inside one frame gives both start and
		// end.
		if (Input.GetMouseButtonUp (0))
			OnTouchEnd (position, duration, ScreenTouchType.Mouse);
	}

	protected virtual void OnTouchStart (Vector3 tapPosition, ScreenTouchType touchType) {
	}

	protected virtual void OnTouchMoved (Vector3 tapPosition, Vector3 deltaMove, float duration, ScreenTouchType touchType) {
	}

	protected virtual void OnTouchEnd (Vector3 tapPosition, float duration, ScreenTouchType touchType) {
	}
}
