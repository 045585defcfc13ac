using UnityEngine;

public class TutorialArrowAnimation : MonoBehaviour 
{
	public float ScaleFactor = 1.1f;
	public float AnimationSpeed = 0.2f;
	// Use this for initialization
	void Start () 
	{
		// Ping-pongs between the current scale and ScaleFactor times it; with the defaults that is
		// 1.0 to 1.1 every 0.2 seconds.
		LeanTween.scale(gameObject, transform.localScale * ScaleFactor, AnimationSpeed).setLoopPingPong();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
