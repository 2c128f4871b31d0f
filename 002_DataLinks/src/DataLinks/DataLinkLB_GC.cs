/*
 * Leaderboard back end using Unity's Social API.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace DataLinks {
  public class DataLinkLB_GC : DataLinkLBModule {
    public override bool SubmitScore(string id, int score, BaseDelegate onDone) {
      // Submits only with a non-empty ID while online; otherwise onDone runs synchronously and
      // false is returned, so the caller gets onDone on both paths.
      if (id != string.Empty && DataLink.internetActive) {
        Social.ReportScore(score, id, delegate (bool success) {
          CoreDebug.Log("Submitting score to: " + id + " score: " + score + " succes: " + success);
          if (onDone != null) {
            onDone();
          }
        });
        return true;
      } else if (onDone != null) {
        onDone();
      }
      return false;
    }
    
    /// <summary>
    /// Ignores the ID and opens the general leaderboard UI; true only means the UI was requested.
    /// </summary>
    public override bool ShowLeaderboard(string id) {
      Social.ShowLeaderboardUI();
    
      return true;
    }
    public override bool ShowLeaderboards() {
      Social.ShowLeaderboardUI();
    
      return true;
    }
  }
}
