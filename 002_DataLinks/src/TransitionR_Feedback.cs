/*
 * Transition response that never interrupts the start of a transition.
 */
using UnityEngine;

public class TransitionR_Feedback : TransitionResponse {
	public override bool InterruptStartTransition(BaseDelegate continueCallback){
		return false;
	}
}
