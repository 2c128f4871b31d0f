using UnityEngine;
using InputControl;

public class TouchStalker: MonoBehaviour
{

	protected EasyTouch touch;//touch struct for active touch object(needs only one)
	public Camera basedOnCam;
	public float speed;//speed to which to track touch
	
	void Update ()
	{
		//Checks for a touch for tracking
		if(touch == null)
		{
			// Only the first active touch is followed, until it ends.
			if(InputControls.touch.touches.Count > 0)
			{
				//Assings found touch to local if no touch found
				touch = InputControls.touch.touches[0];
				touch.onEnd = OnTouchGone;
			}
		}
		else
		{
			//Moves to current touch position
			
			Vector2 pos = touch.GetWorldPosition(basedOnCam);
			Vector3 pos3 = transform.position;
			pos3.x = pos.x;
			pos3.y = pos.y;
			// Lerp by speed times deltaTime eases toward the touch, and z is kept as it is; values
			// of 1 or more per frame snap straight to the touch.
			transform.position = Vector3.Lerp(transform.position, pos3, speed * Time.deltaTime);
		}
	}
	
	protected void OnTouchGone()//Sets touch to null to reinit searching
	{
		touch = null;
	}
}
