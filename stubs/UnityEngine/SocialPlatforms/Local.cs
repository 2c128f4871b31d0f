// Stand-in for Unity: UnityEngine.SocialPlatforms.Local, the platform with no service behind it.
// It keeps the scores reported (stand-in only: reportedScores), answers success and shows nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.SocialPlatforms
{
	public class Local : ISocialPlatform
	{
		public readonly List<KeyValuePair<string, long>> reportedScores = new List<KeyValuePair<string, long>>();

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			reportedScores.Add(new KeyValuePair<string, long>(board, score));
			if (callback != null)
				{ callback(true); }
		}

		public void ShowLeaderboardUI()
		{
		}

		public void ShowAchievementsUI()
		{
		}
	}
}
