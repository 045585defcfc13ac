/*
 * Slides this object between local positions in positionTarget with LeanTween, index 0 for shown
 * and 1 for hidden, using an ease-out-expo curve that lasts time seconds. When a
 * UIManagerComponent is on the same object, its OnAppear or OnDisappear runs once the slide
 * finishes.
 */
using UnityEngine;

public class AppearDisappearScript : MonoBehaviour {
	public Vector3[] positionTarget; // 0 = appear , 1 = hide
	public float time = 0.7f; // time to animating;
	public iTween.EaseType easetype = iTween.EaseType.linear;
	public UIManagerComponent UIComponent;
	// Use this for initialization
	void Start () 
	{
		UIComponent = GetComponent<UIManagerComponent>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void Appear()
	{
		// time is passed as the delay too, so with the default 0.7 the slide starts after 0.7 s
		// and ends at 1.4 s.
		if(UIComponent!=null)
			MoveToPostion(0,false,time,()=>UIComponent.OnAppear()); //appear
		else
			MoveToPostion(0,false,time); 
	}

	public void Disappear()
	{

		if(UIComponent!=null)
			MoveToPostion(1,false,time,()=>UIComponent.OnDisappear()); //disappear
		else
			MoveToPostion(1,false,time); //disappear
	}
	
	public void MoveToPostion(int i,bool shouldDisableAfterFinish, float delay)
	{
		// An index at or beyond positionTarget's length does nothing.
		if (i < positionTarget.Length) 
		{
			if(delay ==0f)
				startWithoutDelay(i,shouldDisableAfterFinish);
			else
				startAfterDelay(i,shouldDisableAfterFinish,delay,delegate{});
		}
	}
	
	public void MoveToPostion(int i,bool shouldDisableAfterFinish, float delay, System.Action onComplete)
	{
		if (i < positionTarget.Length) 
		{
			startAfterDelay(i,shouldDisableAfterFinish,delay,onComplete);
		}
	}

	/* Animation */
	private void startAfterDelay(int i, bool shouldDisable, float delay, System.Action onComplete){
		// Cancels any tween still running on this object so the new move takes over instead of
		// competing with it.
		LeanTween.cancel(gameObject);
		LeanTween.moveLocal(gameObject,positionTarget[i], time)
					.setEase(LeanTweenType.easeOutExpo)
					.setUseEstimatedTime(true)
					.setDelay(delay)
					.setOnComplete((object obj) => { onComplete.Invoke(); if(shouldDisable) disable(); });

		
	}
	private void startWithoutDelay(int i, bool shouldDisable){
		LeanTween.cancel(gameObject);
		if(shouldDisable == true)
			LeanTween.moveLocal(gameObject,positionTarget[i], time).setEase(LeanTweenType.easeOutExpo).setUseEstimatedTime(true).setOnComplete((object obj) => { disable();});
		else
			LeanTween.moveLocal(gameObject,positionTarget[i], time).setEase(LeanTweenType.easeOutExpo).setUseEstimatedTime(true);

	}


	private void disable(){
		gameObject.SetActive(false);
	}

}
