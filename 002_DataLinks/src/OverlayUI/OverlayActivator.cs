/*
 * Overlay whose open and close transitions each run an activation and settle as opened or closed
 * when that activation reports back. The finished activator is compared with each activation's
 * activator to tell which one ended.
 */
using UnityEngine;

namespace OverlayUI {
	public class OverlayActivator : Overlay {
		
		public Activators.Activation openActivation;
		public Activators.Activation closeActivation;
		
		public override void StartOpen(){
			base.StartOpen ();
			
			openActivation.Activate(ActivationComplete);
		}
		
		public override void StartClose(){
			base.StartClose ();
			
			closeActivation.Activate(ActivationComplete);
		}
		
		protected void ActivationComplete(Activators.Activator act){
			if(act == openActivation.activator){
				OpenedComplete();
			} else if(act == closeActivation.activator){
				ClosedComplete();
			}
		}
	}
}
