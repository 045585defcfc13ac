// Stand-in for 2D Toolkit's UI item: a plain component.
using UnityEngine;

public class tk2dUIItem : MonoBehaviour {
}
