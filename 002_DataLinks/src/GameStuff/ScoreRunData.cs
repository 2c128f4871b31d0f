using UnityEngine;
using DataPersist;

namespace GameStuff
{
	/// <summary>
	/// Save file of a score run: the level the run is at, the score and time of the levels won so
	/// far, and the totals of the last finished run.
	/// </summary>
	[System.Serializable]
	public class ScoreRunData : DataFile
	{
		public int levelIndex;
		public int score;
		public float time;
		
		public int lastScore;
		public float lastTime;
		
		protected override string GetFileName ()
		{
			return "ScoreRun";
		}
	}
}
