// Stand-in for the Google Play Games SDK (GooglePlayGames.PlayGamesPlatform): no service behind it, nobody signed in unless a test signs in.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		static PlayGamesPlatform instance;

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (instance == null)
					{ instance = new PlayGamesPlatform(); }
				return instance;
			}
		}

		// Stand-in only: whether a player is signed in, the scores accepted (by leaderboard id, in
		// order) and the leaderboards shown (null for the list of all of them).
		public bool signedIn;
		public readonly List<KeyValuePair<string, long>> reportedScores = new List<KeyValuePair<string, long>>();
		public readonly List<string> shownLeaderboards = new List<string>();

		public bool IsAuthenticated()
		{
			return signedIn;
		}

		// Kept and answered true only while signed in; otherwise answered false.
		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (signedIn)
				{ reportedScores.Add(new KeyValuePair<string, long>(board, score)); }
			if (callback != null)
				{ callback(signedIn); }
		}

		public void ShowLeaderboardUI()
		{
			ShowLeaderboardUI(null);
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
			shownLeaderboards.Add(leaderboardId);
			Debug.Log("Play Games: leaderboard " + (leaderboardId ?? "(all)"));
		}
	}
}
