/*
 * Passes the saved level to every child's LevelButtonController at Start and on Refresh so each
 * button redraws its state; a child without that component makes the init call throw
 * NullReferenceException.
 */
using UnityEngine;

public class LevelButtonsInitializer : MonoBehaviour {

	private int selectedLevel;

	// Use this for initialization
	void Start () {

		int count  = transform.childCount;
		selectedLevel = PreferenceManager.GetLevel ();

		for(int i=0;i<count;i++)
		{
			Transform mChild = transform.GetChild(i);
			mChild.GetComponent<LevelButtonController>().init(selectedLevel,this);
		}
	}

	public void Refresh()
	{
		selectedLevel = PreferenceManager.GetLevel ();
		
		for(int i=0;i<transform.childCount;i++)
		{
			Transform mChild = transform.GetChild(i);
			mChild.GetComponent<LevelButtonController>().init(selectedLevel,this);
		}

	}

}
