// Stand-in for Unity: UnityEngine.SocialPlatforms.Local, the platform with no service behind it.
// It keeps what it was asked (stand-in only: reportedScores and the UI counts) and answers success.
using System;
using System.Collections.Generic;

namespace UnityEngine.SocialPlatforms
{
	public class Local : ISocialPlatform
	{
		public readonly List<KeyValuePair<string, long>> reportedScores = new List<KeyValuePair<string, long>>();
		public int leaderboardUIShown;
		public int achievementsUIShown;

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			reportedScores.Add(new KeyValuePair<string, long>(board, score));
			if (callback != null)
				{ callback(true); }
		}

		public void ShowLeaderboardUI()
		{
			leaderboardUIShown++;
		}

		public void ShowAchievementsUI()
		{
			achievementsUIShown++;
		}
	}
}
