/*
 * Sweeps the local rotation back and forth between Rotation1 and Rotation2. Tick/Clock runs from 0
 * to 1 over Rotationtime seconds, then the endpoints swap and Tick restarts at 0.
 */
using UnityEngine;

public class GunPlanarRotation : MonoBehaviour {
	
	public Vector3 Rotation1, Rotation2;
	public float Rotationtime;
	private float Clock = 2f;
	private float Tick = 2f;
	
	// Use this for initialization
	void Start () {

		Clock = Rotationtime;
		Tick = Rotationtime;
	}
	
	// Update is called once per frame
	void Update () {
		transform.localRotation = Quaternion.Lerp(Quaternion.Euler(Rotation1), Quaternion.Euler(Rotation2), Tick/Clock);
		Tick += Time.deltaTime;
		if(Tick >= Clock)
		{
			Tick = 0;
			Vector3	t = Rotation1;
			
			Rotation1 = Rotation2;
			Rotation2 = t;
		}
	}
}
