/*
 * Registers this camera component with OverlayManager.overlays when it wakes.
 */
using UnityEngine;

namespace OverlayUI {
	public class OverlayCamera : AutoResolution {
		void Awake(){
			OverlayManager.overlays.overlayCamera = this;
		}
	}
}
