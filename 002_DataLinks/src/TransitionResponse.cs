/*
 * Default transition hooks: both return false, so a plain response never interrupts and leaves
 * continueCallback unused.
 */
using UnityEngine;

public class TransitionResponse : MonoBehaviour {

	public virtual bool InterruptStartTransition(BaseDelegate continueCallback){
		return false;
	}
	
	public virtual bool InterruptTransitionClosed(BaseDelegate continueCallback){
		return false;
	}
}
