/*
 * Activator that closes overlay on activation index 0 and opens it on index 1. It replaces the
 * overlay's onClose or onOpen so that Complete runs only once the overlay finishes; any other
 * index never completes.
 */
using UnityEngine;
using Activators;

namespace OverlayUI {

	public class Act_Overlay : Activator {

		public Overlay overlay;
		
		protected override void OnActivate(int activationIndex = 0){
			if(activationIndex == 0){
				overlay.onClose = OnOverlayDone;
				overlay.Close();
			} else if(activationIndex == 1){
				overlay.onOpen = OnOverlayDone;
				overlay.Open();
			}
		}
		
		protected void OnOverlayDone(){
			Complete();
		}
	}
}
