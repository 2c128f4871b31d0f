using UnityEngine;
using DataLinks;

namespace GameStuff
{
/// <summary>
/// One play mode. Start and exit go through BaseMetaGame, so the controller's current mode stays in
/// step with running.
/// </summary>
public class BaseMetaGameMode : MonoBehaviour
{
	public string startingModeScene;

	protected bool running;
	protected bool announceGameCompletion;

	/// <summary>
	/// One-shot flag: returns true once, then false until set again.
	/// </summary>
	public bool TryAnnounceGameCompletion()
	{
		if(announceGameCompletion)
		{
			announceGameCompletion = false;
			return true;
		}
		return false;
	}

	///////////////
	//
	// States

	public void StartGameMode()
	{
		// When not current, the controller first makes this current and then calls back here,
		// reaching the code below.
		if(BaseMetaGame.metaGame.currentGameMode != this)
		{
			BaseMetaGame.metaGame.StartGameMode(this);
			return;
		}

		OnStartGameMode();
		running = true;
	}

	// called when the game mode is started
	protected virtual void OnStartGameMode()
	{
		// The scene is loaded only when one is set, it is not already loaded, and the controller's
		// skip flag is off.
		if(startingModeScene != string.Empty &&
		   Application.loadedLevelName != startingModeScene &&
		   !BaseMetaGame.metaGame.dontLoadCurrentGameModeScene)
		{
			SceneTransitioner.transition.StartTransition(startingModeScene);
		}
	}

	public void ExitGameMode()
	{
		// The controller clears its current mode before calling back, so the second call runs the
		// exit below.
		if(BaseMetaGame.metaGame.currentGameMode == this)
		{
			BaseMetaGame.metaGame.ExitGameMode();
			return;
		}

		OnExitGameMode();
		running = false;
	}

	// called when the game mode is exited
	protected virtual void OnExitGameMode()
	{
	}

	public virtual int GetMetaProgressIndex()
	{
		// do nothing...
		return 0;
	}

	public virtual int GetMetaProgressHighIndex()
	{
		// do nothing...
		return 0;
	}
	
	public virtual int GetGameScore()
	{
		return BaseGame.baseGame != null ? BaseGame.baseGame.score : 0;
	}

	public virtual int GetHighScore()
	{
		// do nothing...
		return 0;
	}

	public virtual float GetGameTime()
	{
		return BaseGame.baseGame != null ? BaseGame.baseGame.gameTime : 0f;
	}

	public virtual bool GameIsInProgress()
	{
		// A restarting game still counts as in progress.
		if(BaseGame.baseGame == null) return false;
		else return BaseGame.baseGame.status == GameStatus.inProgress ||
			BaseGame.baseGame.status == GameStatus.restarting;
	}

	// set up the gameplay for soon-to-be first play
	public virtual void SetupGameplay()
	{
		// do nothing...
	}

	// called when gameplay for this mode started
	public virtual void StartedGameplay()
	{
		// do nothing...
	}

	// called when gameplay for this mode has hit victory
	public virtual void VictoryGameplay()
	{
		VictoryAnalytics();
	}

	// called when gameplay for this mode has hit defeat
	public virtual void DefeatedGameplay()
	{
		DefeatedAnalytics();
	}

	// called when gameplay for this mode has restarted
	public virtual void RestartedGameplay()
	{
		// do nothing...
	}

	// called when gameplay for this mode has quit
	public virtual void QuitGameplay()
	{
		// do nothing...
	}

	// called when gameplay for this mode is requested to go to next gameplay
	public virtual void NextGameplay()
	{
		// do nothing...
	}

	///////////////
	//
	// Analytics

	protected virtual void VictoryAnalytics()
	{
		// Requires BaseGame.baseGame to be set. The score is converted to float for the event value.
		DataLink.analytics.DesignEvent("Game:Victory:Score", BaseGame.baseGame.score);
		DataLink.analytics.DesignEvent("Game:Victory:Time", BaseGame.baseGame.gameTime);
	}
	
	protected virtual void DefeatedAnalytics()
	{
		DataLink.analytics.DesignEvent("Game:Defeat:Score", BaseGame.baseGame.score);
		DataLink.analytics.DesignEvent("Game:Defeat:Time", BaseGame.baseGame.gameTime);
	}
}
}
