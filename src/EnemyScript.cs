using UnityEngine;

public class EnemyScript : MonoBehaviour {
	// Makes SuciderMovementScript speed up while it homes in.
	public bool incSpeed;
}
