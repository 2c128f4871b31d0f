using UnityEngine;
using System.Collections.Generic;

namespace GameLevels
{
	/// <summary>
	/// An ordered list of levels, played one after another. The current level is the first one
	/// until another is set.
	/// </summary>
	[System.Serializable]
	public class LevelChapter
	{
		public List<Level> levels;
		
		protected int currentLevelIndex;
		
		public Level currentLevel
		{
			get{ return GetLevel(currentLevelIndex); }
			set{ currentLevelIndex = GetLevelIndex(value); }
		}
		
		/// <summary>
		/// Returns null for an index outside the chapter.
		/// </summary>
		public Level GetLevel(int i)
		{
			if(i >= 0 && i < levels.Count)
			{	return levels[i]; }
			
			return null;
		}
		
		/// <summary>
		/// Returns -1 for a level of another chapter.
		/// </summary>
		public int GetLevelIndex(Level level)
		{
			return levels.IndexOf(level);
		}
		
		/// <summary>
		/// The level after the current one, or null after the last.
		/// </summary>
		public Level GetNextLevel()
		{
			return GetLevel(currentLevelIndex + 1);
		}
		
		public int GetTotalCompleted()
		{
			int total = 0;
			for(int iLevel = 0; iLevel < levels.Count; iLevel++)
			{
				if(levels[iLevel].completed)
				{	total++; }
			}
			
			return total;
		}
	}
}
