/*
 * Relays a tk2d button's press and release to the Cannon objects in cannons. A press triggers only
 * active cannons, a release stops all of them, and the button scales to 1.2 while held.
 */
using UnityEngine;
using System.Collections;

public class FireCannonsOnButtonPress : MonoBehaviour {
	
	public ArrayList cannons;
	
	void Awake()
	{
		cannons = new ArrayList();
	}
	public tk2dUIItem Button;
	
	public void Up()
	{
		ButtonUp();	
	}
	public void Down()
	{
		ButtonDown();	
	}
	
	void ButtonDown()
	{
		foreach(Cannon cannon in cannons)
		{
			if(cannon.gameObject.activeSelf)
			{
				cannon.triggerOn();
				
			}
		}
		Button.transform.localScale = Vector3.one * 1.2f;
	}
	
	void ButtonUp()
	{
		foreach(Cannon cannon in cannons)
		{
			cannon.triggerOff();

		}
		Button.transform.localScale = Vector3.one * 1f;

	}
	
}
