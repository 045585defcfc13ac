using UnityEngine;

public class Entity : MonoBehaviour {

	/// <summary>
	/// True when the object is outside the main camera's view.
	/// </summary>
	public bool isOutOfBound () {
		if (Camera.main == null) return false;
		Vector3 v = Camera.main.WorldToViewportPoint(transform.position);
		return v.x < 0 || v.x > 1 || v.y < 0 || v.y > 1;
	}
}
