// Stand-in for Unity: UnityEngine.SocialPlatforms.ISocialPlatform, the calls that Social hands on.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowLeaderboardUI();
		void ShowAchievementsUI();
	}
}
