using UnityEngine;
using System.Collections.Generic;
using DataPersist;
using GameStuff;

namespace GameLevels
{
	/// <summary>
	/// Scene singleton that holds the chapters of levels and their saved data, kept across scene
	/// loads. Starting a level loads its scene; completing it keeps the best score and unlocks the
	/// next level.
	/// </summary>
	public class LevelManager : MonoBehaviour 
	{
		protected static LevelManager _manager;
		
		public static LevelManager manager
		{
			get
			{
				// Lazy lookup, so callers that run before Awake still find the manager placed in
				// the scene.
				if(_manager == null)
				{
					_manager = FindObjectOfType<LevelManager>();
				}
				
				return _manager;
			}
		}
		
		public List<LevelChapter> chapters;
		
		protected int currentChapterIndex;
		
		/// <summary>
		/// The chapter of the last started level, the first chapter before that, or null with no
		/// chapters.
		/// </summary>
		public LevelChapter currentChapter
		{
			get
			{
				if(currentChapterIndex < chapters.Count)
				{	return chapters[currentChapterIndex]; }
				
				return null;
			}
		}
		
		protected LevelPersistence persistence;
		
		void Awake()
		{	AwakeLevels(); }
		
		protected void AwakeLevels()
		{
			// A second manager, for example one from a reloaded scene, destroys its whole object
			// so only the first one's chapters and progress are used.
			if(_manager != null && _manager != this)
			{
				Destroy(gameObject);
				return;
			}
			
			_manager = this;
			
			DontDestroyOnLoad(gameObject);
			
			Load();
		}
		
		protected void Load()
		{
			List<Level> levels = new List<Level>();
			for(int iChapter = 0; iChapter < chapters.Count; iChapter++)
			{
				levels.AddRange(chapters[iChapter].levels);
			}
			
			persistence = DataPersistence.GetDataFile<LevelPersistence>();
			persistence.LoadData(levels);
		}
		protected void Save()
		{
			persistence.Save();
		}
		
		public int GetChapterIndex(LevelChapter chapter)
		{
			return chapters.IndexOf(chapter);
		}
		
		/// <summary>
		/// Makes the level and its chapter current, then loads the level's scene.
		/// </summary>
		public void StartLevel(Level level)
		{
			for(int iChapter = 0; iChapter < chapters.Count; iChapter++)
			{
				if(chapters[iChapter].GetLevelIndex(level) >= 0)
				{
					currentChapterIndex = iChapter;
					chapters[iChapter].currentLevel = level;
					break;
				}
			}
			
			SceneTransitioner.transition.StartTransition(level.levelScene);
		}
		
		/// <summary>
		/// Called as gameplay is set up. A level scene that was loaded without StartLevel, for
		/// example opened directly, makes its own level current. Levels that share a scene keep the
		/// current one.
		/// </summary>
		public void InitLevel()
		{
			string levelScene = Application.loadedLevelName;
			
			LevelChapter chapter = currentChapter;
			if(chapter != null && chapter.currentLevel != null && chapter.currentLevel.levelScene == levelScene)
			{	return; }
			
			for(int iChapter = 0; iChapter < chapters.Count; iChapter++)
			{
				List<Level> levels = chapters[iChapter].levels;
				for(int iLevel = 0; iLevel < levels.Count; iLevel++)
				{
					if(levels[iLevel].levelScene == levelScene)
					{
						currentChapterIndex = iChapter;
						chapters[iChapter].currentLevel = levels[iLevel];
						return;
					}
				}
			}
		}
		
		/// <summary>
		/// Marks the current level completed, keeps the game's score when it beats the high score,
		/// unlocks the next level of the chapter and saves.
		/// </summary>
		public void CompleteCurrentLevel()
		{
			LevelChapter chapter = currentChapter;
			Level level = chapter.currentLevel;
			
			level.basicData.completed = true;
			
			if(BaseGame.baseGame != null && BaseGame.baseGame.score > level.basicData.highScore)
			{	level.basicData.highScore = BaseGame.baseGame.score; }
			
			Level nextLevel = chapter.GetNextLevel();
			if(nextLevel != null)
			{	nextLevel.UnlockLevel(); }
			
			Save();
		}
		
		/// <summary>
		/// A lost play keeps nothing: the level stays as it was saved.
		/// </summary>
		public void FailCurrentLevel()
		{
		}
		
		/// <summary>
		/// Loads the current level's scene again, so play starts over from its setup.
		/// </summary>
		public void CurrentLevelRestarted()
		{
			SceneTransitioner.transition.StartTransition(currentChapter.currentLevel.levelScene);
		}
	}
}
