/*
 * Plays a hit sprite animation on a pooled effect. Each enable resets the clip, shows the
 * renderer, picks the laser or normal hit and hooks the event handler. That handler hides the
 * renderer on one frame event and recycles the object on another.
 */
using UnityEngine;

public class HitAnimationHandler : MonoBehaviour {
	
	private tk2dSpriteAnimator hitAnimation;
	public bool isLaserHit;
	
	// Runs on every spawn, so an effect reused from its pool plays again and is shown again.
	void OnEnable () {
		hitAnimation = GetComponent<tk2dSpriteAnimator>();
		hitAnimation.StopAndResetFrame();
		this.renderer.enabled = true;
		float scale = 1;
		// At sea level the normal hit shrinks to 0.02 by 0.02 and lies flat; the laser hit keeps
		// its existing scale.
		if(Constant.IsSeaLevel){
			scale=0.08f;
			this.transform.localRotation = Quaternion.Euler(Vector3.right * 90);
		}
		if(isLaserHit)
			hitAnimation.Play("HitLazer");
		else{
			hitAnimation.Play("Hit");
			this.transform.localScale = new Vector3(0.25f*scale,0.25f*scale,1);
		}
		// Assigned rather than added, so repeated enables replace the handler instead of stacking
		// it.
		hitAnimation.AnimationEventTriggered = HandleAnimationEvent;
		
	}

	private void HandleAnimationEvent (tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip, int frameNo) {
		var frame = clip.GetFrame(frameNo);
		// Event names must match the clip's frame event text exactly, since the comparison is
		// case-sensitive.
		if(frame.eventInfo.Equals("DisbleRenderOfParent")){
			this.renderer.enabled = false;
		}
		else if(frame.eventInfo.Equals("AnimationEnded")){
			this.Recycle();
		}
	}
}
