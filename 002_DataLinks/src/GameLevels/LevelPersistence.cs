using UnityEngine;
using System.Collections.Generic;
using DataPersist;

namespace GameLevels
{
	/// <summary>
	/// Save file of every level's data, the levels of all chapters in order.
	/// </summary>
	[System.Serializable]
	public class LevelPersistence : DataFile
	{
		public DataContainerList levels;
		
		public void LoadData(List<Level> loadLevels)
		{
			if(levels == null)
			{	levels = new DataContainerList(); }
			
			levels.LoadData(loadLevels);
		}
		
		protected override string GetFileName ()
		{
			return "GameLevels";
		}
	}
}
