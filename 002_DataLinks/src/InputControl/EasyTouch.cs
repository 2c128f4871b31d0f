using UnityEngine;

namespace InputControl
{
	/// <summary>
	/// One finger on the screen, kept up to date by InputControls until it lifts.
	/// </summary>
	public class EasyTouch
	{
		public Touch touch;
		// Called once, when the finger lifts.
		public BaseDelegate onEnd;
		
		public Vector2 GetWorldPosition(Camera cam)
		{
			return cam.ScreenToWorldPoint(touch.position);
		}
	}
}
