/*
 * Scrolls a Button2DR_Slider with the mouse wheel on PC or a vertical drag on other platforms,
 * writing the slider's desiredHandlePerc clamped to 0 through 1 while this button is hovered.
 */
using UnityEngine;

namespace Buttons2D
{
	public class Button2DR_ScrollField : Button2DResponse
	{
		public Button2DR_Slider adjustSlider;
		public float wheelStrength;
		public float touchStrength;
		public float minDistance;
		
		/// <summary>
		/// Set once the touch has moved further than minDistance pixels vertically from where
		/// hovering began; scrolling starts only after that.
		/// </summary>
		protected bool minDisted;
		protected bool newPos = true;
		protected Vector2 lastPos = Vector2.zero;
		
		protected void Update()
		{
			ScrollFieldUpdate();
		}
		
		protected void ScrollFieldUpdate()
		{
			if (GameUtility.activePlatform == PlatformType.PC)
			{
				PCScrollingUpdate();
			}
			else
			{
				TouchScrollingUpdate();
			}
		}
		
		protected void PCScrollingUpdate()
		{
			if (button.hoverOver)
			{
				// The axis is negated, so a positive wheel value lowers the percentage.
				float change = -Input.GetAxis("Mouse ScrollWheel") * wheelStrength;
				adjustSlider.desiredHandlePerc = Mathf.Clamp(adjustSlider.desiredHandlePerc+change*Time.deltaTime, 0.0f, 1.0f);
			}
		}
		
		protected void TouchScrollingUpdate()
		{
			if (button.hoverOver && touchStrength != 0.0f)
			{
				if (!minDisted)
				{
					if (newPos)
					{
						lastPos = button.touch.position;
						newPos = false;
					}
					else if (Mathf.Abs(button.touch.position.y-lastPos.y) > minDistance)
					{
						minDisted = true;
						lastPos = button.touch.position;
					}
				}
				else
				{
					// Example: a 54 pixel upward move on a 1080 pixel screen gives 0.05 times
					// touchStrength, which is then scaled by deltaTime.
					float change = ((button.touch.position.y-lastPos.y)/Screen.height) * touchStrength;
					adjustSlider.desiredHandlePerc = Mathf.Clamp(adjustSlider.desiredHandlePerc+change*Time.deltaTime, 0.0f, 1.0f);
					
					lastPos = button.touch.position;
				}
			}
			else
			{
				// Losing hover resets the dead zone, so the next drag must pass minDistance again.
				newPos = true;
				minDisted = false;
			}
		}
		
	}
}
