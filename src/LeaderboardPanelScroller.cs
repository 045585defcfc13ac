/*
 * Lets the player drag a leaderboard panel sideways by touch, within horizontal bounds. A touch
 * start whose ray hits the panel's collider arms dragging and records the start position. Each
 * move then shifts the panel along x by the touch delta while its local x stays inside minLimit
 * and maxLimit. Releasing disarms the drag, optionally snaps the panel back and re-enables the
 * collider.
 */
using UnityEngine;

public class LeaderboardPanelScroller : TouchHandler {
    protected Vector3 orignalPosition;
    protected bool isClicked = false;	
	
	public float DragPositionOffsetX;
    public float DragPositionOffsetY;
    public bool returnToOrignalPostion = true;
    public float minLimit ;
    // Maximum Drag Limit.
    public float maxLimit = 100;
	 
	// Use this for initialization
	protected virtual void Start () {  
		cam = Camera.mainCamera;
	}
    protected override void OnTouchStart(Vector3 tapPositon, ScreenTouchType touchType)
    {
        Ray ray = cam.ScreenPointToRay(tapPositon);
        RaycastHit hit ;
        if (collider.Raycast(ray, out hit, 100000000.0f))
        {
            // Setting the references for the movements later on. 
            orignalPosition = transform.position;
            isClicked = true;
            // The collider stays off for the whole drag and is switched back on only in
            // OnTouchEnd.
            collider.enabled = false;
        }
    }
	
    protected override void OnTouchMoved(Vector3 tapPosition, Vector3 deltaMove, float duration, ScreenTouchType touchType)
    {
        if (isClicked)
        {
            tapPosition = cam.ScreenToWorldPoint(tapPosition);
            // The limit is checked before moving, so a single large delta can carry
            // localPosition.x past the limit; after that, further moves in that direction stop.
            if (deltaMove.x < 0)
            {
                    if (transform.localPosition.x>minLimit)
                    {
                        transform.Translate(deltaMove.x , 0, 0);
                    }
            }
            else if (deltaMove.x > 0)
            {
               
                
                    if (transform.localPosition.x<maxLimit)
                    {
                        transform.Translate(deltaMove.x , 0, 0);
                    }
                
            }
        }
    }
	
	
	// On end of the touch event. 
    protected override void OnTouchEnd(Vector3 tapPosition, float duration, ScreenTouchType touchType)
    {
        if (isClicked)
        {
            isClicked = false;
            if (returnToOrignalPostion)
            {
                transform.position = orignalPosition;
            }
            collider.enabled = true;
        }
    }
}
