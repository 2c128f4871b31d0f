namespace GameLevels
{
	/// <summary>
	/// The saved state of one level.
	/// </summary>
	[System.Serializable]
	public class LevelData
	{
		public int highScore;
		public bool unlocked;
		public bool completed;
	}
}
