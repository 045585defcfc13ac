using UnityEngine;

/// <summary>
/// While one is in the scene, UIManager treats Escape and Space as the back button.
/// </summary>
public class PauseScript : MonoBehaviour {
}
