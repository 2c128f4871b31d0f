/*
 * Shakes all screens on button events, with a separate strength per event. When an event's
 * strength is zero or less, the event is handed to another Button2DR_ScreenShake in
 * shakeCollection, which applies its own strength or passes the event on in turn. Right-click
 * events reuse the click strengths only when shakeRightClick is set.
 */
using UnityEngine;

namespace Buttons2D
{
	public class Button2DR_ScreenShake : Button2DResponse
	{
		public Button2DR_ScreenShake shakeCollection;
		public float onHoverShakeStrength;
		public float onHoverOffShakeStrength;
		public float onClickShakeStrength;
		public float onClickUpShakeStrength;
		
		public bool shakeRightClick;
		
		public override void OnHover()
		{
			if (onHoverShakeStrength > 0.0f)
			{
				ScreenShake.ShakeAll(onHoverShakeStrength);
			}
			else if (shakeCollection != null)
			{
				shakeCollection.OnHover();
			}
		}
		
		public override void OnHoverOff()
		{
			if (onHoverOffShakeStrength > 0.0f)
			{
				ScreenShake.ShakeAll(onHoverOffShakeStrength);
			}
			else if (shakeCollection != null)
			{
				shakeCollection.OnHoverOff();
			}
		}
		
		public override void OnLeftClick()
		{
			if (onClickShakeStrength > 0.0f)
			{
				ScreenShake.ShakeAll(onClickShakeStrength);
			}
			else if (shakeCollection != null)
			{
				shakeCollection.OnLeftClick();
			}
		}
		
		public override void OnLeftClickUp()
		{
			if (onClickUpShakeStrength > 0.0f)
			{
				ScreenShake.ShakeAll(onClickUpShakeStrength);
			}
			else if (shakeCollection != null)
			{
				shakeCollection.OnLeftClickUp();
			}
		}
		
		public override void OnRightClick()
		{
			// With shakeRightClick off, a right click goes straight to shakeCollection, whose own
			// shakeRightClick decides again.
			if (shakeRightClick && onClickShakeStrength > 0.0f)
			{
				ScreenShake.ShakeAll(onClickShakeStrength);
			}
			else if (shakeCollection != null)
			{
				shakeCollection.OnRightClick();
			}
		}
		
		public override void OnRightClickUp()
		{
			if (shakeRightClick && onClickUpShakeStrength > 0.0f)
			{
				ScreenShake.ShakeAll(onClickUpShakeStrength);
			}
			else if (shakeCollection != null)
			{
				shakeCollection.OnRightClickUp();
			}
		}
	}
}
