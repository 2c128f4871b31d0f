/*
 * Lets the Escape key answer No on the ConfirmationUI on the same GameObject, but only while its
 * overlay is fully opened.
 */
using UnityEngine;
using InputControl;
using System.Collections.Generic;

namespace OverlayUI {
	public class ConfirmationInput : InputController {
		
		protected ConfirmationUI confirm;
		
		protected override void ControllerAwake(){
			base.ControllerAwake ();
			
			confirm = gameObject.GetComponent<ConfirmationUI>();
	  	}
		
		public override List<KeyCode> UsedKeyCodes(){
			return new List<KeyCode>(new KeyCode[]{KeyCode.Escape});
		}
		
		protected override bool OnKeyInputDown(KeyCode key){
			if(key == KeyCode.Escape){
				if(confirm.confirmOverlay.status == Overlay.OverlayStatus.opened){
					confirm.No();
					// Returns true only when the key led to an answer.
					return true;
				}
			}
			
			return false;
		}
	}
}
