/*
 * Moves this object at a constant speed to a randomly picked child of source, then picks again on
 * arrival.
 */
using UnityEngine;

/// <summary>
/// Moves from one randomly picked child of source to another.
/// </summary>
public class RandomMovement : MonoBehaviour {
	public GameObject source;
	public float speed = 50f;

	private Transform target;

	void Update () {
		if (source == null || source.transform.childCount == 0) return;
		// Redraws when the old target no longer belongs to source.
		if (target == null || target.parent != source.transform) {
			target = source.transform.GetChild(Random.Range(0, source.transform.childCount));
		}
		float step = speed * Time.deltaTime;
		float distance = Vector3.Distance(transform.position, target.position);
		// Snaps to the target instead of overshooting it.
		if (distance <= step) {
			transform.position = target.position;
			target = null;
		} else {
			transform.position += (target.position - transform.position) * (step / distance);
		}
	}
}
