/*
 * Maps a pointer drag onto a handle moving between pointA and pointB, and exposes the handle's
 * position as a 0 to 1 percentage. A left press starts sliding and a left release stops it. While
 * sliding, each Update projects the pointer onto the segment to set desiredHandlePerc, and the
 * handle either snaps there or eases toward it at moveHandleSpeed.
 */
using UnityEngine;

namespace Buttons2D
{
	public class Button2DR_Slider : Button2DResponse
	{
		public Transform pointA;
		public Transform pointB;
		public Transform sliderHandle;
		
		// Set to 0 for the handle to move instantly (no linear interpolation).
		public float moveHandleSpeed;
		
		// Leave blank at first, set the camera to use if not set.
		public Camera parentCam;
		
		protected bool sliding;
		/// <summary>
		/// Public so other responses such as Button2DR_ScrollField can steer the handle; with a
		/// moveHandleSpeed of 0, handlePerc takes this value only while sliding.
		/// </summary>
		public float desiredHandlePerc;
		protected float handlePerc;
		
		public float sliderPercentage
		{
			get{return handlePerc;}
		}
		
		protected void Start()
		{
			if (parentCam == null)
			{
				// Lookup order: a Camera on this object or a parent, then the useCamera of a
				// parent AutoResolution.
				parentCam = GetComponentInParent<Camera>();
				
				if (parentCam == null)
				{
					AutoResolution auto = gameObject.GetComponentInParent<AutoResolution>();
					if (auto != null)
					{
						parentCam = auto.useCamera;
					}
				}
			}
		}
		
		public override void OnLeftClick()
		{
			sliding = true;
		}
		
		public override void OnLeftClickUp()
		{
			sliding = false;
		}
		
		protected void Update()
		{
			SliderUpdate();
		}
		
		protected void SliderUpdate()
		{
			Vector3 AB = (pointB.position-pointA.position);
			if (sliding)
			{
				Vector3 sliderPos = Vector3.zero;
				switch (GameUtility.activePlatform)
				{
					case PlatformType.PC:
						sliderPos = parentCam.ScreenToWorldPoint(Input.mousePosition);
						break;
					case PlatformType.Mobile:
						sliderPos = parentCam.ScreenToWorldPoint(button.touch.position);
						break;
					default:
						break;
				}
				desiredHandlePerc = Button2DR_Slider.PointToLinePercentage(pointA.position, pointB.position, sliderPos);
				if (moveHandleSpeed == 0.0f)
				{
					handlePerc = desiredHandlePerc;
					sliderHandle.position = pointA.position+AB*handlePerc;
				}
			}
			if (moveHandleSpeed > 0.0f)
			{
				// Runs whether or not sliding, so a desiredHandlePerc set from elsewhere is also
				// followed; each frame closes a deltaTime*moveHandleSpeed fraction of the gap.
				handlePerc = Mathf.Lerp(handlePerc, desiredHandlePerc, Time.deltaTime*moveHandleSpeed);
				sliderHandle.position = pointA.position+AB*handlePerc;
			}
		}
		
		public static float PointToLinePercentage(Vector3 A, Vector3 B, Vector3 P)
		{
			Vector3 AB = B-A;
			float differenceMag = AB.sqrMagnitude;
			
			Vector3 PA = P-A;
			// This reduces to A + AB*t with t = Dot(PA,AB)/|AB|², the projection of P onto the
			// line. Example: A=(0,0), B=(4,0), P=(1,3) gives t=0.25, slidePos=(1,0) and a result
			// of 0.25.
			Vector3 slidePos = P-(PA-AB*(Vector3.Dot(PA,AB)/differenceMag));
			
			// Check if below 0.0f range
			if (((slidePos-B).sqrMagnitude) > differenceMag)
			{
				slidePos = A;
			}
			// Check if above 1.0f range
			else if (((slidePos-A).sqrMagnitude) > differenceMag)
			{
				slidePos = B;
			}
			
			return (((slidePos-A).magnitude)/(AB.magnitude));
		}
		
		public void SetSliderPosition(float percentage)
		{
			Vector3 AB = (pointB.position-pointA.position);
			
			desiredHandlePerc = percentage;
			// Setting both values moves the handle at once instead of easing it.
			handlePerc = percentage;
			
			sliderHandle.position = pointA.position+AB*handlePerc;
		}
	}
}
