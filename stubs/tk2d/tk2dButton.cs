// Stand-in for 2D Toolkit's button: the object its messages go to.
using UnityEngine;

public class tk2dButton : MonoBehaviour {

	public GameObject targetObject;
}
