// Stand-in for 2D Toolkit's sprite animator: plays a clip through with game time and calls
// AnimationEventTriggered for each frame shown that has eventInfo.
using System;
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour {

	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;
	tk2dSpriteAnimationClip clip;
	float clipTime;
	int frame = -1;
	bool playing;

	public void Play (string name)
	{
		clip = Array.Find (clips, c => c.name == name);
		if (clip != null)
			PlayFrom (0f);
		else {
			Debug.LogError ("tk2dSpriteAnimator: no clip named " + name);
			StopAndResetFrame ();
		}
	}

	// Plays the current clip (the first one if none was played) from that time in seconds.
	public void PlayFrom (float clipStartTime)
	{
		if (clip == null && clips.Length > 0)
			clip = clips [0];
		clipTime = clipStartTime;
		frame = clip == null ? -1 : (int)(clipStartTime * clip.fps) - 1;
		playing = clip != null;
	}

	public void StopAndResetFrame ()
	{
		playing = false;
		clipTime = 0;
		frame = -1;
	}

	void Update ()
	{
		if (!playing)
			return;
		clipTime += Time.deltaTime;
		tk2dSpriteAnimationClip c = clip;
		int last = Mathf.Min ((int)(clipTime * c.fps), c.frames.Length - 1);
		while (playing && clip == c && frame < last) {
			frame++;
			if (!string.IsNullOrEmpty (c.frames [frame].eventInfo) && AnimationEventTriggered != null)
				AnimationEventTriggered (this, c, frame);
		}
		if (clip == c && clipTime * c.fps >= c.frames.Length)
			playing = false;
	}
}
