// Stand-in for Unity: UnityEngine.Social, which hands its calls to the active platform (the local
// one, SocialPlatforms.Local, unless another is set).
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active = new Local();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Active.ReportScore(score, board, callback);
		}

		public static void ShowLeaderboardUI()
		{
			Active.ShowLeaderboardUI();
		}

		public static void ShowAchievementsUI()
		{
			Active.ShowAchievementsUI();
		}

		internal static void ResetStandIn()
		{
			Active = new Local();
		}
	}
}
