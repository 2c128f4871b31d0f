/*
 * Button response that turns a left-click release into the single BaseGame state change selected
 * by gameStateChange, such as start, pause, restart, victory or quit. With gameInProgressOnly set,
 * the button hides itself on awake and is visible only between a game start and the next victory,
 * defeat or restart.
 */
using UnityEngine;

namespace GameStuff
{
public class GameButton : Buttons2D.Button2DResponse
{
	public BaseGame.GameStateChange		gameStateChange;
	public bool							gameInProgressOnly = false;

	#region code
	protected override void ButtonResponseAwake()
	{
		base.ButtonResponseAwake();

		if(gameInProgressOnly)
		{
			BaseGame.baseGame.onStartCallback += Show;
			BaseGame.baseGame.onVictoryCallback += Hide;
			BaseGame.baseGame.onDefeatCallback += Hide;
			BaseGame.baseGame.onRestartCallback += Hide;

			// Hidden until the first start callback fires.
			Hide();
		}
	}

	protected void Show()
	{
		gameObject.SetActive(true);
	}

	protected void Hide()
	{
		gameObject.SetActive(false);
	}

	public override void OnLeftClickUp()
	{
		switch(gameStateChange)
		{
			case(BaseGame.GameStateChange.start):
				BaseGame.baseGame.StartGame();
				break;
			case(BaseGame.GameStateChange.pause):
				BaseGame.baseGame.PauseGame();
				break;
			case(BaseGame.GameStateChange.unpause):
				BaseGame.baseGame.UnpauseGame();
				break;
			case(BaseGame.GameStateChange.pauseToggle):
				BaseGame.baseGame.TogglePauseGame();
				break;
			case(BaseGame.GameStateChange.restart):
				BaseGame.baseGame.RestartGame();
				break;
			case(BaseGame.GameStateChange.defeat):
				BaseGame.baseGame.Defeat();
				break;
			case(BaseGame.GameStateChange.victory):
				BaseGame.baseGame.Victory();
				break;
			case(BaseGame.GameStateChange.quit):
				BaseGame.baseGame.QuitGame();
				break;
			case(BaseGame.GameStateChange.next):
				BaseGame.baseGame.NextGame();
				break;
		}
	}

	#endregion
}
}
