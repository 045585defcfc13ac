/*
 * Scatters the children of the RandomMovement source around the first child. Each one in between
 * gets an offset of 100 to 199 on x and y, each with a random sign.
 */
using UnityEngine;

public class SourceRandomizer : MonoBehaviour {

	public RandomMovement sourceContainer;

	// Use this for initialization
	void Start () {
		sourceContainer = GetComponent<RandomMovement>();
		
		Transform sources = sourceContainer.source.transform;
		
		Vector3 startPos = sources.GetChild(0).position;
		
		// The first child is the anchor, and the last child is left in place.
		for(int i=1;i < sources.childCount-1;i++){
			int x = UnityEngine.Random.Range(100,200);
			// An even value becomes negative, so the sign comes from the number's parity.
			x *= x%2==0?-1:1;
			
			int y = UnityEngine.Random.Range(100,200);
			y *= y%2==0?-1:1;
			
			sources.GetChild(i).position = new Vector3(startPos.x+x,startPos.y+y,sources.GetChild(i).position.z);
			
		}
		
		
		
	}
	

}
