/*
 * Hops this object between random children of source with a fade out and fade in, one hop per step
 * until i reaches the child count. With loop set, i restarts after delay.
 */
using UnityEngine;
using System.Collections;

public class TeleportScript : MonoBehaviour {
	public GameObject source;
	public int i;
	public bool loop;
	
	private FadeInScript fade;
	public float delay = 1;
	// Use this for initialization
	void Start () {
		fade = gameObject.GetComponent<FadeInScript>();
		if(fade == null){
			fade = gameObject.AddComponent<FadeInScript>();
		}
		fade.fadeSpeed = 2;
		Move();
	}
	
	public void Move(){
		StartCoroutine(MoveToNextPoint());
	}
	
	IEnumerator MoveToNextPoint(){
		if( i < source.transform.childCount){
			if(i!=0){
				// Only the first hop skips the full delay and waits for one physics step instead.
				yield return new WaitForSeconds(delay);
			}else{
				yield return new WaitForFixedUpdate();
			}
			fade.FadeOut();
			while(fade.isFading){
				yield return null;
			}
			// The child is picked at random and can repeat, so i counts hops, not distinct points.
			gameObject.transform.position = source.transform.GetChild(Random.Range(0,source.transform.childCount)).position;
			fade.FadeIn();
			i++;
			
			// Each hop starts a new coroutine rather than looping, so the hop chain runs on.
			Move();
		}else if(loop){
			yield return new WaitForSeconds(delay);
			i=0;
			
			Move();
		}
	}
}
