/*
 * Runs scene changes behind a close/open animation on a single persistent object. StartTransition
 * begins loading the target scene with activation held back, then ContinueStart plays the close
 * animation and locks input. CloseAnimationComplete runs the caller's callback and lets the loaded
 * scene activate; OnLevelWasLoaded reopens, and OpenAnimationComplete unlocks input. A
 * TransitionResponse can pause the start or closed step and resume it later through the delegate
 * it is handed.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneTransitioner : MonoBehaviour
{
	public static SceneTransitioner transition;
	
	public Animator transitionAnimator;

	public Activators.Activation activateOnTransition;
	public Activators.Activation activateOnNonTransitionLevelLoad;
	
	public List<TransitionResponse> responses;

	protected BaseDelegate callback;
	protected string loadScene;
	protected int loadSceneIndex;
	protected bool isTransitioning;

	protected AsyncOperation loadingOperation;

	void Awake()
	{
		TransitionerAwake();
	}
	
	protected void TransitionerAwake()
	{
		// singleton
		if (transition == null)
		{
			transition = this;
			DontDestroyOnLoad(gameObject);
		}
		else
			{ Destroy(gameObject); }
	}

	public void StartTransition(BaseDelegate callback)
	{
		StartTransition(callback, string.Empty, -1);
	}

	public void StartTransition(string loadScene)
	{
		StartTransition(null, loadScene);
	}

	public void StartTransition(int loadSceneIndex)
	{
		StartTransition(null, loadSceneIndex);
	}

	public void StartTransition(BaseDelegate callback, string loadScene)
	{
		StartTransition(callback, loadScene, -1);
	}

	public void StartTransition(BaseDelegate callback, int loadSceneIndex)
	{
		StartTransition(callback, string.Empty, loadSceneIndex);
	}

	/// <summary>
	/// With an empty name and a negative index no load starts, so only the animation and callback
	/// run, as in Act_Transition and EscInput's quit.
	/// </summary>
	protected void StartTransition(BaseDelegate callback, string loadScene, int loadSceneIndex)
	{
		if (isTransitioning)
			{ return; }

		this.callback = callback;
		this.loadScene = loadScene;
		this.loadSceneIndex = loadSceneIndex;

		if (loadScene != string.Empty)
			{ loadingOperation = Application.LoadLevelAsync(loadScene); }
		else if (loadSceneIndex >= 0)
			{ loadingOperation = Application.LoadLevelAsync(loadSceneIndex); }

		if (loadingOperation != null)
			{ loadingOperation.allowSceneActivation = false; }

		bool interrupted = false;

		// The first response that returns true owns the resume; later responses are not asked at
		// this step.
		for (int i = 0; i < responses.Count; i++)
		{
			if (responses[i].InterruptStartTransition(new BaseDelegate(ContinueStart)))
			{
				interrupted = true;
				break;
			}
		}

		if (!interrupted)
			{ ContinueStart(); }
	}

	protected void ContinueStart()
	{
		CoreDebug.Log("Closing down transition, level loading: " + loadScene + " : " + loadSceneIndex);

		// trigger transition (if this wasn't already called)
		transitionAnimator.SetBool("Close", true);
		isTransitioning = true;
		InputControl.InputControls.LockInput();
		
		activateOnTransition.Activate();
	}

	public void CloseAnimationComplete()
	{
		if (callback != null)
			{ callback(); }

		bool interrupted = false;

		for (int i = 0; i < responses.Count; i++)
		{
			if (responses[i].InterruptTransitionClosed(new BaseDelegate(ContinueClosed)))
			{
				interrupted = true;
				break;
			}
		}

		if (!interrupted)
			{ ContinueClosed(); }
	}

	/// <summary>
	/// Lets the held-back load finish and switch scenes; until this runs, the new scene does not
	/// activate.
	/// </summary>
	protected void ContinueClosed()
	{
		if (loadingOperation != null)
			{ loadingOperation.allowSceneActivation = true; }
	}

	/// <summary>
	/// A scene loaded outside a transition fires activateOnNonTransitionLevelLoad instead of
	/// reopening the animation.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{
		if (isTransitioning)
		{
			CoreDebug.Log("Opening up transition, level loaded: " + level);

			// end the transition
			transitionAnimator.SetBool("Close", false);
		}
		else
			{ activateOnNonTransitionLevelLoad.Activate(); }

	}

	public void OpenAnimationComplete()
	{
		isTransitioning = false;
		InputControl.InputControls.UnlockInput();
	}
}
