/*
 * Button response that, on left-click release, answers the linked ConfirmationUI with Yes or No
 * according to action.
 */
using UnityEngine;
using Buttons2D;

namespace OverlayUI {

	public class Button2DR_Confirm : Button2DResponse {
		
		public enum ConfirmAction { yes, no };
		public ConfirmAction action;
		public ConfirmationUI confirmUI;
		
		public override void OnLeftClickUp(){
			switch(action){
				case ConfirmAction.yes:
					confirmUI.Yes();
					break;
				case ConfirmAction.no:
					confirmUI.No();
					break;
			}
		}
	}
}
