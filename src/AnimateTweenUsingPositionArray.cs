/*
 * Moves this object, after an optional delay, to one of a preset list of local positions with
 * iTween, and can deactivate it once the tween's duration has passed.
 */
using UnityEngine;
using System.Collections;

public class AnimateTweenUsingPositionArray : MonoBehaviour {

	public Vector3[] positionTarget;
	public float time = 0.7f;
	public iTween.EaseType easetype = iTween.EaseType.linear;
	
	
	public void MoveToPostion(int i, bool shouldDisableAfterFinish, float delay){
		// An index past the end of positionTarget is ignored.
		if(i<positionTarget.Length){
			// A call still waiting on its delay is dropped, so it cannot undo this newer move.
			StopAllCoroutines();
			StartCoroutine(startAfterDelay(i,shouldDisableAfterFinish, delay));
		}
	}
	
	IEnumerator startAfterDelay(int i, bool shouldDisable, float delay)
	{
		yield return new WaitForSeconds(delay);
		// Any running tween is stopped first so two moves never stack.
		iTween.Stop(gameObject);
		iTween.MoveTo(gameObject,iTween.Hash("position",positionTarget[i],"time",time,"islocal",true,"easetype",easetype));
		yield return new WaitForSeconds(time);
		if(shouldDisable){
			gameObject.SetActive(false);
		}
	}
}
