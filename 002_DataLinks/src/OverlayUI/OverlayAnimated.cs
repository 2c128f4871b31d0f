/*
 * Overlay that sets an Animator's open bool and advances the Animator by one frame's time right
 * away, so the change applies within the same call.
 */
using UnityEngine;

namespace OverlayUI {
	public class OverlayAnimated : Overlay {
		
		public Animator animator;
		
		public override void StartOpen(){
			base.StartOpen();
			
			animator.SetBool("open", true);
			animator.Update(Time.deltaTime);
		}
		
		public override void StartClose(){
			base.StartClose();
			
			animator.SetBool("open", false);
			animator.Update(Time.deltaTime);
		}
	}
}
