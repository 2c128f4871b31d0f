/*
 * Runs a level-based meta game mode by passing the base mode's gameplay lifecycle hooks (setup,
 * victory, defeat, restart, next, quit) on to the shared LevelManager singleton, which holds the
 * current chapter and level. The victory and next hooks compare chapter completion counts to
 * decide whether to flag game completion. The next hook either starts the following playable level
 * or transitions back to the starting mode scene. The progress index and high score are read from
 * the current chapter's current level, and both fall back to 0 when no chapter is set.
 */
using UnityEngine;
using System;
using DataLinks;
using GameLevels;

namespace GameStuff
{
    public class GameMode_Levels : BaseMetaGameMode
    {
        /// <summary>
        /// When false, leaving the mode destroys the LevelManager's GameObject.
        /// </summary>
        public bool keepLevelManager = true;
        
		protected override void OnExitGameMode ()
		{
			if (!keepLevelManager)
			{
				GameObject.Destroy(LevelManager.manager.gameObject);
			}
		}

        public override int GetMetaProgressIndex()
        {
			LevelManager manager = LevelManager.manager;
			LevelChapter chapter = manager.currentChapter;
			if (chapter != null)
			{
				return chapter.GetLevelIndex(chapter.currentLevel);
			}
			return 0;
        }

		public override int GetHighScore ()
		{
			LevelManager manager = LevelManager.manager;
			LevelChapter chapter = manager.currentChapter;
			if (chapter != null)
			{
				return chapter.currentLevel.basicData.highScore;
			}
			return 0;
		}

        public override void SetupGameplay()
		{
			base.SetupGameplay();
			
			LevelManager.manager.InitLevel();
		}

		public override void StartedGameplay()
		{
			base.StartedGameplay();
		}

		public override void VictoryGameplay()
		{
			base.VictoryGameplay();
			
			LevelManager manager = LevelManager.manager;
			// The check runs before CompleteCurrentLevel, so the current level is not yet counted:
			// in a 5-level chapter with 4 completed, winning the last one gives 4 == 5 - 1 and
			// flags completion. Replaying an already completed level skips the check.
			if (!manager.currentChapter.currentLevel.completed)
			{
				int totalCompleted = manager.currentChapter.GetTotalCompleted();
				if (totalCompleted == (manager.currentChapter.levels.Count - 1))
				{	//we won the last level not already completed
					CompleteGameFromLevel();
				}
			}

			manager.CompleteCurrentLevel();
		}

		public override void DefeatedGameplay()
		{
			base.DefeatedGameplay();
			
			LevelManager.manager.FailCurrentLevel();
		}
		
		public override void RestartedGameplay()
		{
			base.RestartedGameplay();
			
			LevelManager.manager.CurrentLevelRestarted();
		}

		public override void QuitGameplay()
		{
			base.QuitGameplay();
			SceneTransitioner.transition.StartTransition(startingModeScene);
		}

		public override void NextGameplay()
		{
			base.NextGameplay();

			LevelManager manager = LevelManager.manager;
			Level nextLevel = manager.currentChapter.GetNextLevel();
			if ((nextLevel != null) && nextLevel.IsPlayable())
			{	//we got another level to play!
				manager.StartLevel(nextLevel);
			}
			else 
			{
				// Reached when the next level is missing or unplayable. Completion is flagged only
				// if there is no next level and every level is completed, and either way play
				// returns to the starting mode scene.
				if ((nextLevel == null) && (manager.currentChapter.GetTotalCompleted() == manager.currentChapter.levels.Count))
				{	//last level, so we won the game!
					CompleteGameFromLevel();
				}
				SceneTransitioner.transition.StartTransition(startingModeScene);
			}
		}

		protected override void VictoryAnalytics()
		{
			LevelManager manager = LevelManager.manager;
			LevelChapter chapter = manager.currentChapter;
			// Event names take the form Game:Victory:<chapter index>:<level index>:Score, for
			// example Game:Victory:0:3:Score.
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

		protected virtual void CompleteGameFromLevel ()
		{	//we won the last level not already completed
			// Here it only sets the flag; subclasses can override it to add more.
			announceGameCompletion = true;
		}
    }
}
