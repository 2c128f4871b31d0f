/*
 * On left-click release, sets the target GameObject active or inactive according to on.
 */
using UnityEngine;

namespace Buttons2D
{
	public class Button2DR_Enable : Button2DResponse
	{
		public GameObject target;
		public bool on;
		
		public override void OnLeftClickUp()
		{
			target.SetActive(on);
		}
	}
}
