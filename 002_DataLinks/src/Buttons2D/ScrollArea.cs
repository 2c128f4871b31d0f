/*
 * Each frame places scrollArea at pointA minus the pointA-to-pointB offset scaled by the slider's
 * percentage; at 0.5 it sits half that offset from pointA, on the side away from pointB.
 */
using UnityEngine;

namespace Buttons2D
{
	public class ScrollArea : MonoBehaviour
	{
		public Button2DR_Slider slider;
		
		public Transform pointA;
		public Transform pointB;
		
		public Transform scrollArea;
		
		protected void Update()
		{
			Vector3 adjust = pointA.position-(((pointB.position-pointA.position))*slider.sliderPercentage);
			if (scrollArea.position != adjust)
			{
				scrollArea.position = adjust;
			}
		}
	}
}
