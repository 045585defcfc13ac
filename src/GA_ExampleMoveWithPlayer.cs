/*
 * Keeps this object half a unit above Player each frame while Player is set.
 */
using UnityEngine;

public class GA_ExampleMoveWithPlayer : MonoBehaviour
{	
	public GameObject Player;
	
	void Update()
	{
		if(this.Player != null)
		{
			this.transform.position = this.Player.transform.position + new Vector3(0f, 0.5f, 0f);
		}
	}
}
