using UnityEngine;
using DataLinks;
using GameLevels;

namespace GameStuff
{
    /// <summary>
    /// Score-run variant: the level to play comes from scoreRunData.levelIndex rather than the
    /// chapter's next level.
    /// </summary>
    public class GameMode_SRLevels : GameMode_ScoreRun
    {
        public bool keepLevelManager = true;

		protected override void OnExitGameMode ()
		{
			if (!keepLevelManager)
			{
				GameObject.Destroy(LevelManager.manager.gameObject);
			}
		}
        
        public override void SetupGameplay()
		{
			base.SetupGameplay();
			
			LevelManager.manager.InitLevel();
		}

		public override void VictoryGameplay()
		{
			base.VictoryGameplay();
			
			LevelManager.manager.CompleteCurrentLevel();
		}
		
		public override void DefeatedGameplay()
		{
			base.DefeatedGameplay();
			
			LevelManager.manager.FailCurrentLevel();
		}

		/// <summary>
		/// Quitting only behaves as a normal quit while the saved level index still points at a
		/// playable level; otherwise the run is finished as a completed game.
		/// </summary>
		public override void QuitGameplay()
		{
			Level nextLevel = LevelManager.manager.currentChapter.GetLevel(scoreRunData.levelIndex);
			if ((nextLevel != null) && nextLevel.IsPlayable())
			{	//we got another level to play!
				base.QuitGameplay();
			}
			else 
			{
				CompleteGameFromLevel();
			}
		}

		public override void NextGameplay()
		{
			// The run data is saved before loading, so progress is stored even when no level is
			// left and the game completes.
			if (savePlaythrough)
			{
				scoreRunData.Save();
			}
			
			if (LoadGameplayScene(true))
			{
				return;
			}
			
			//we got nothing to play, complete the game!
			CompleteGameFromLevel();
		}

		protected override void VictoryAnalytics()
		{
			LevelManager manager = LevelManager.manager;
			LevelChapter chapter = manager.currentChapter;
			DataLink.analytics.DesignEvent("Game:Victory:" + manager.GetChapterIndex(chapter) + ":" + chapter.GetLevelIndex(chapter.currentLevel) + ":Score", BaseGame.baseGame.score);
			DataLink.analytics.DesignEvent("Game:Victory:" + manager.GetChapterIndex(chapter) + ":" + chapter.GetLevelIndex(chapter.currentLevel) + ":Time", BaseGame.baseGame.gameTime);
		}

		protected override void DefeatedAnalytics()
		{
			LevelManager manager = LevelManager.manager;
			LevelChapter chapter = manager.currentChapter;
			DataLink.analytics.DesignEvent("Game:Defeat:" + manager.GetChapterIndex(chapter) + ":" + chapter.GetLevelIndex(chapter.currentLevel) + ":Score", BaseGame.baseGame.score);
			DataLink.analytics.DesignEvent("Game:Defeat:" + manager.GetChapterIndex(chapter) + ":" + chapter.GetLevelIndex(chapter.currentLevel) + ":Time", BaseGame.baseGame.gameTime);
		}

		/// <summary>
		/// Unlike the chapter mode, this also ends the playthrough and leaves the scene, either by
		/// exiting the mode or by loading the starting mode scene.
		/// </summary>
		protected virtual void CompleteGameFromLevel ()
		{	//we won the last level not already completed
			announceGameCompletion = true;
			EndPlaythrough();
			if (playthroughIsGameMode)
			{	//started a game mode, so exit it
				ExitGameMode();
			}
			else
			{	//finished a playthrough, so return to the starting mode scene
				Application.LoadLevel(startingModeScene);
			}
		}

		/// <summary>
		/// The force argument is not read; the target level is marked unlocked first so IsPlayable
		/// can pass for a level reached through the score run.
		/// </summary>
		protected override bool LoadGameplayScene (bool force)
		{	//make sure the level to play is unlocked, and try to play it
			Level nextLevel = LevelManager.manager.currentChapter.GetLevel(scoreRunData.levelIndex);
			if (nextLevel != null)
			{
				nextLevel.basicData.unlocked = true;
				if (nextLevel.IsPlayable())
				{	//we got another level to play!
					LevelManager.manager.StartLevel(nextLevel);
					return true;
				}
			}
			return false;
		}
    }
}
