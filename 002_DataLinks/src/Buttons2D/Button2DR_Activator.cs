/*
 * Fires Activation objects on button events, locking InputControl input while a click activation
 * runs and unlocking it through the completion callback.
 */
using UnityEngine;

using Activators;

namespace Buttons2D
{
	public class Button2DR_Activator : Button2DResponse
	{
		public Activation activateOnClick;
		public Activation activateOnHover;
		public Activation activateOnHoverOff;

		public override void OnLeftClickUp()
		{
			// Input stays locked until the activation calls OnActivationComplete back.
			if (activateOnClick.activator != null)
			{
				InputControl.InputControls.LockInput();
				activateOnClick.Activate(OnActivationComplete);
			}
		}
		
		protected virtual void OnActivationComplete(Activator activator)
		{
			InputControl.InputControls.UnlockInput();
		}
		
		public override void OnHover()
		{
			if (activateOnHover != null)
			{
				activateOnHover.Activate(null);
			}
		}
		
		public override void OnHoverOff()
		{
			if (activateOnHoverOff != null)
			{
				activateOnHoverOff.Activate(null);
			}
		}
	}
}
