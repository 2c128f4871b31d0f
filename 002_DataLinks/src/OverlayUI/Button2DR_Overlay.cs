/*
 * Button response that opens, closes or toggles the linked overlay on left-click release.
 */
using UnityEngine;
using Buttons2D;

namespace OverlayUI {

	public class Button2DR_Overlay : Button2DResponse {
		
		public enum OverlayAction { open, close, toggle };
		public OverlayAction action;
		public Overlay overlay;
		
		public override void OnLeftClickUp(){
			switch(action){
				case OverlayAction.open:
					overlay.Open ();
					break;
					
				case OverlayAction.close:
					overlay.Close ();
					break;
					
				case OverlayAction.toggle:
					// Toggle acts only in the two settled states, so a click while the overlay is
					// opening or closing does nothing.
					if(overlay.status == Overlay.OverlayStatus.closed){
						overlay.Open();
					} else if(overlay.status == Overlay.OverlayStatus.opened){
						overlay.Close();
					}
					break;
			}
		}
	}
}
