using UnityEngine;
using System.Collections;

public class LoadTextAnimation : MonoBehaviour {

	public TextMesh LoadingText;
	string[] Dots = { ".", "..", "..." };
	// Use this for initialization
	void Start () {

		StartCoroutine (Animate ());
	}

	IEnumerator Animate()
	{
		int i = 0;
		while(true)
		{
			// Cycles one to three dots every 0.1 seconds; the index is taken modulo Dots.Length so
			// it always stays in range.
			LoadingText.text = "LOADING" + Dots[i % Dots.Length];
			i++;
			yield return new WaitForSeconds(0.1f);
		}
	}


	
	// Update is called once per frame
	void Update () {
	
	}
}
