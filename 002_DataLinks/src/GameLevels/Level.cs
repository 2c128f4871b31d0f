using UnityEngine;
using System.Collections.Generic;
using DataPersist;

namespace GameLevels
{
	/// <summary>
	/// One level of a chapter, played in its own scene. Only basicData is saved; the first level
	/// is set unlocked in the scene so a new game has something to play.
	/// </summary>
	[System.Serializable]
	public class Level : DataInterface
	{
		public string levelScene;
		
		public LevelData basicData;
		
		public bool completed
		{
			get{ return basicData.completed; }
		}
		
		public bool IsPlayable()
		{
			return basicData.unlocked;
		}
		
		public void UnlockLevel()
		{
			basicData.unlocked = true;
		}
		
		public void AssembleData(List<object> data)
		{
			data.Add(basicData);
		}
		public void ApplyData(object data)
		{
			if(GameUtility.IsOfType(data, typeof(LevelData)))
			{
				basicData = (LevelData)data;
			}
		}
	}
}
