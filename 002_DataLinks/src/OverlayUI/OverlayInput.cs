/*
 * Closes the Overlay on the same GameObject when Escape is pressed while it is fully opened;
 * EscapeOverlay is the virtual step that subclasses can replace.
 */
using UnityEngine;
using InputControl;
using System.Collections.Generic;

namespace OverlayUI {
	public class OverlayInput : InputController {
		
		protected Overlay overlay;
		
		protected override void ControllerAwake(){
			base.ControllerAwake ();
			
			overlay = gameObject.GetComponent<Overlay>();
	  	}
		
		public override List<KeyCode> UsedKeyCodes(){
			return new List<KeyCode>(new KeyCode[]{KeyCode.Escape});
		}
		
		protected override bool OnKeyInputDown(KeyCode key){
			if(key == KeyCode.Escape){
				if(overlay.status == Overlay.OverlayStatus.opened){
					EscapeOverlay();
					// Returns true only when the key led to an action.
					return true;
				}
			}
			
			return false;
		}
		
		protected virtual void EscapeOverlay(){
			overlay.Close();
		}
	}
}
