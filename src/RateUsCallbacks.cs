/*
 * Rate prompt handlers: each choice hides the prompt and re-enables input on the UI manager. Never
 * and Now record that rating is done, Now also opens the store page, and Later postpones the
 * prompt.
 */
using UnityEngine;

public class RateUsCallbacks : MonoBehaviour {
	
	private const int RATE_US_COINS = 10;

	public void Never() {
		PreferenceManager.SetHasRatedUs();
		gameObject.SetActive(false);
		FindObjectOfType<UIManager>().IgnoreInput = false;
	}
	public void Now() {
		Application.OpenURL ("market://details?id=com.example.blockycopter");
		PreferenceManager.SetHasRatedUs();
		gameObject.SetActive(false);
		FindObjectOfType<UIManager>().IgnoreInput = false;
	}
	public void Later() {
		gameObject.SetActive(false);
		FindObjectOfType<UIManager>().IgnoreInput = false;
		PreferenceManager.PostPonRateUs();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
