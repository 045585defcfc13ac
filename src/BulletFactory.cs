/*
 * A component type that declares nothing beyond MonoBehaviour itself.
 */
using UnityEngine;

public class BulletFactory : MonoBehaviour {
}
