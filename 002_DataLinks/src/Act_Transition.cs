/*
 * Starts a scene transition when activated and calls Complete once the transition runs its
 * callback.
 */
using UnityEngine;

public class Act_Transition : Activators.Activator
{
	protected override void OnActivate(int activationIndex)
	{
		SceneTransitioner.transition.StartTransition(new BaseDelegate(OnTransitionReady));
	}

	protected void OnTransitionReady()
	{
		Complete();
	}
}
