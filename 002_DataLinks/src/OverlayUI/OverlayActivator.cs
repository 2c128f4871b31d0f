using UnityEngine;

namespace OverlayUI {
	public class OverlayActivator : Overlay {
		
		public Activators.Activation openActivation;
		public Activators.Activation closeActivation;
		
		/// <summary>
		/// Opening finishes only when openActivation reports back through ActivationComplete.
		/// </summary>
		public override void StartOpen(){
			base.StartOpen ();
			
			openActivation.Activate(ActivationComplete);
		}
		
		public override void StartClose(){
			base.StartClose ();
			
			// There is no callback here, so ClosedComplete is never reached from the close
			// activation.
			closeActivation.Activate(null);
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
