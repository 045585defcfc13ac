/*
 * Starting a fade stops any fade already running. A coroutine then steps alpha each frame by
 * deltaTime * fadeSpeed, ends on the exact target value and clears isFading. setAlpha uses a
 * tk2dSprite's color when one is present, and otherwise the renderer's material color.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Fades the sprite (or the renderer's material) out or in over 1/fadeSpeed seconds.
/// </summary>
public class FadeInScript : MonoBehaviour {
	public float fadeSpeed = 1f;
	public bool isFading;

	public void FadeOut () {
		fade(1f, 0f);
	}

	public void FadeIn () {
		fade(0f, 1f);
	}

	void fade (float from, float to) {
		StopAllCoroutines();
		isFading = true;
		StartCoroutine(fading(from, to));
	}

	IEnumerator fading (float from, float to) {
		for (float t = 0; t < 1f; t += Time.deltaTime * fadeSpeed) {
			setAlpha(Mathf.Lerp(from, to, t));
			yield return null;
		}
		setAlpha(to);
		isFading = false;
	}

	void setAlpha (float a) {
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		if (sprite != null) {
			Color c = sprite.color;
			c.a = a;
			sprite.color = c;
		} else if (renderer != null) {
			Color c = renderer.material.color;
			c.a = a;
			renderer.material.color = c;
		}
	}
}
