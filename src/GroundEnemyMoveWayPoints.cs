/*
 * Moves a ground enemy along the child transforms of WayPointObject. Start gathers them into
 * WayPoints. The FollowPath coroutine turns the enemy straight toward the current target each
 * frame and moves it forward at Speed. It continues until it runs out of waypoints or IsAlive
 * becomes false.
 */
using UnityEngine;
using System.Collections;

public class GroundEnemyMoveWayPoints : MonoBehaviour
{
	public Transform WayPointObject;
	private Transform[] WayPointTransforms;
	private Transform[] WayPoints;
	public float Speed = 0;
	private Vector3 Previous;
	private Vector3 Current;
	
	// Use this for initialization
	void Start ()
	{
		IsAlive = true;
		WayPointTransforms = WayPointObject.GetComponentsInChildren<Transform>();
		
		// GetComponentsInChildren also returns WayPointObject's own Transform, which the copy
		// below leaves out by starting at index 1.
		WayPoints = new Transform[WayPointTransforms.Length-1];
		
		for(int i =1; i< WayPointTransforms.Length;i++)
		{
			WayPoints[i-1] = WayPointTransforms[i];
		}
		System.Action<float> onMoveUpdateFrameAction = new System.Action<float>(OnMoveUpdateFrame);
		Previous = this.transform.position;
		Current = this.transform.position;
		MoveOnPath();	
	}

	public bool IsAlive {get; set;}
	
	void OnMoveUpdateFrame(float f)
	{
	}
	
	void MoveOnPath()
	{
		StartCoroutine(FollowPath());
	}
	
	//move till the speicified waypoint
	IEnumerator FollowPath()
	{
		// Targeting starts at WayPoints[1], so the path needs at least two waypoints for the
		// LookRotation below.
		int nextWayPoint = 1;
		float thresholdForCheckpoint = 10f;
		float rotationLerpFactor = 0f;
		Vector3 initialPosition = transform.position;
		
		Quaternion initialRotation = transform.rotation;
		
		Quaternion lookRotation = Quaternion.LookRotation(WayPoints[nextWayPoint].position-transform.position, transform.up);
		while(nextWayPoint < WayPoints.Length && IsAlive == true)
		{
			lookRotation = Quaternion.LookRotation(WayPoints[nextWayPoint].position-transform.position, transform.up);
			transform.rotation = lookRotation;
			transform.Translate(Vector3.forward * Speed * Time.deltaTime, Space.Self);
			
			// Within 10 units of the target, the next waypoint becomes the target. The loop ends
			// once nextWayPoint reaches WayPoints.Length.
			if(Vector3.Distance(transform.position, WayPoints[nextWayPoint].position) < thresholdForCheckpoint)
			{
				nextWayPoint++;
				initialRotation = transform.rotation;
				rotationLerpFactor = 0f;
			}
			
			// Resumes once per frame, so the Speed * Time.deltaTime step moves Speed units per
			// second.
			yield return new WaitForEndOfFrame();	
		}
	}	
	// Update is called once per frame
	void Update ()
	{
	}
}
