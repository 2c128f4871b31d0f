using UnityEngine;
using DataPersist;

namespace GameStuff
{
/// <summary>
/// Game mode that plays one gameplay after another as a run, adding each won gameplay's score and
/// time to the run. Ending the playthrough keeps the totals as the last play and starts the next
/// run afresh.
/// </summary>
public class GameMode_ScoreRun : BaseMetaGameMode
{
	// the run is saved, so it goes on where it was left, even in a later session
	public bool savePlaythrough;
	// the playthrough is the whole game mode: starting the mode starts playing, finishing exits it
	public bool playthroughIsGameMode;

	// The same instance is handed out until the file is deleted, so this always reads the live run.
	public ScoreRunData scoreRunData
	{
		get { return DataPersistence.GetDataFile<ScoreRunData>(); }
	}

	///////////////
	//
	// States

	protected override void OnStartGameMode()
	{
		// Otherwise the playthrough starts from the mode's own scene.
		if(playthroughIsGameMode &&
		   !BaseMetaGame.metaGame.dontLoadCurrentGameModeScene &&
		   LoadGameplayScene(false))
		{
			return;
		}

		base.OnStartGameMode();
	}

	// loads the scene of the run's next gameplay; returns false when there is none to play
	// force loads it again even when it is the scene already loaded
	protected virtual bool LoadGameplayScene(bool force)
	{
		if(startingModeScene == string.Empty)
			return false;

		if(force || Application.loadedLevelName != startingModeScene)
			SceneTransitioner.transition.StartTransition(startingModeScene);
		return true;
	}

	public void EndPlaythrough()
	{
		ScoreRunData run = scoreRunData;
		run.lastScore = run.score;
		run.lastTime = run.time;

		run.levelIndex = 0;
		run.score = 0;
		run.time = 0f;

		if(savePlaythrough)
			run.Save();
	}

	public int GetLastPlayScore()
	{
		return scoreRunData.lastScore;
	}

	public float GetLastPlayTime()
	{
		return scoreRunData.lastTime;
	}

	public override int GetMetaProgressIndex()
	{
		return scoreRunData.levelIndex;
	}

	///////////////
	//
	// Gameplay

	public override void VictoryGameplay()
	{
		base.VictoryGameplay();

		// Only won gameplays count towards the run.
		ScoreRunData run = scoreRunData;
		run.score += BaseGame.baseGame.score;
		run.time += BaseGame.baseGame.gameTime;
		run.levelIndex++;
	}

	public override void RestartedGameplay()
	{
		base.RestartedGameplay();

		// Nothing else sets the game up again, so the gameplay is loaded anew.
		LoadGameplayScene(true);
	}

	public override void QuitGameplay()
	{
		base.QuitGameplay();

		// The run is left where it is, to go on with it later.
		if(savePlaythrough)
			scoreRunData.Save();

		if(playthroughIsGameMode)
			ExitGameMode();
		else
			SceneTransitioner.transition.StartTransition(startingModeScene);
	}
}
}
