/*
 * Sets this wall's material color to gray on start.
 */
using UnityEngine;

public class GA_ExampleWall : MonoBehaviour
{
    void Start()
	{
		this.renderer.material.color = Color.gray;
	}
}
