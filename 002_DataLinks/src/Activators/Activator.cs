using UnityEngine;

namespace Activators
{
	/// <summary>
	/// Something an Activation sets off. Subclasses do their work in OnActivate and call Complete
	/// when it is done, which answers the callback given with the activation.
	/// </summary>
	public abstract class Activator : MonoBehaviour
	{
		protected ActivatorDelegate onComplete;
		
		public void Activate(int activationIndex, ActivatorDelegate callback)
		{
			// A second activation before the first completes takes over its callback.
			onComplete = callback;
			OnActivate(activationIndex);
		}
		
		protected abstract void OnActivate(int activationIndex);
		
		protected void Complete()
		{
			// Cleared before the call, so the callback may activate this again.
			ActivatorDelegate callback = onComplete;
			onComplete = null;
			
			if (callback != null)
			{
				callback(this);
			}
		}
	}
}
