// Stand-in for Unity: UnityEngine.SocialPlatforms.Local, the platform with no service behind it.
// As in Unity, a report fails until the local user has authenticated, which nothing in the project
// does (stand-in only: a test sets authenticated); the scores taken are kept in reportedScores.
// It shows nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.SocialPlatforms
{
	public class Local : ISocialPlatform
	{
		public bool authenticated;
		public readonly List<KeyValuePair<string, long>> reportedScores = new List<KeyValuePair<string, long>>();

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (authenticated)
				{ reportedScores.Add(new KeyValuePair<string, long>(board, score)); }
			if (callback != null)
				{ callback(authenticated); }
		}

		public void ShowLeaderboardUI()
		{
		}

		public void ShowAchievementsUI()
		{
		}
	}
}
