/*
 * Handles the Escape key. During a game it toggles pause, or quits the game after victory or
 * defeat. Outside a game it either loads goToSceneIndex or, off mobile, asks for confirmation
 * before quitting the application. Each handled press shakes the screen and plays pressSound.
 */
using UnityEngine;
using System.Collections.Generic;

public class EscInput : InputControl.InputController
{
	public Sprite confirmEscMessage;

	public float pressShake;
	public GameSounds.GameSound pressSound;
	public int goToSceneIndex = -1;

	public override List<KeyCode> UsedKeyCodes()
	{
		return new List<KeyCode>() { KeyCode.Escape };
	}
		
	/// <summary>
	/// Returns true only when Escape triggered an action. A goToSceneIndex of 0 or more takes the
	/// scene branch, since the confirmation needs a negative index; on mobile with no index,
	/// nothing happens.
	/// </summary>
	protected override bool OnKeyInputDown(KeyCode key)
	{
		if (key == KeyCode.Escape)
		{
			if (GameStuff.BaseGame.baseGame != null)
			{
				if (GameStuff.BaseGame.baseGame.status == GameStatus.inProgress)
				{
					if (!GameStuff.BaseGame.baseGame.selfPaused)
						{ GameStuff.BaseGame.baseGame.PauseGame(); }
					else
						{ GameStuff.BaseGame.baseGame.UnpauseGame(); }
	
					EscapeResponse();
					return true;
				}
				else if (GameStuff.BaseGame.baseGame.status == GameStatus.defeated || GameStuff.BaseGame.baseGame.status == GameStatus.victory)
				{
					GameStuff.BaseGame.baseGame.QuitGame();
					EscapeResponse();
					return true;
				}
				
				return false;
			}
			else if (GameUtility.activePlatform != PlatformType.Mobile && confirmEscMessage != null && goToSceneIndex < 0)
			{
				OverlayUI.Confirmation.OpenConfirmation(confirmEscMessage, new BaseDelegate(TriggerEscape), null, true, false);
				EscapeResponse();
				return true;
			}
			else if (goToSceneIndex >= 0)
			{
				SceneTransitioner.transition.StartTransition(goToSceneIndex);
				EscapeResponse();
				return true;
			}
		}
		
		return false;
	}
		
	protected void EscapeResponse()
	{
		ScreenShake.ShakeAll(pressShake);
		
		if (pressSound != null)
			{ pressSound.Play(); }
	}
	
	/// <summary>
	/// The transition closes the screen first and calls QuitCallback from its close step.
	/// </summary>
	protected void TriggerEscape()
	{
		if (GameUtility.activePlatform != PlatformType.Mobile)
			{ SceneTransitioner.transition.StartTransition(new BaseDelegate(QuitCallback)); }
	}
	
	protected void QuitCallback()
	{
		Application.Quit();
	}
}
