/*
 * Leaderboard back end on the Google Play Games plugin; every call also requires a signed-in
 * player, checked through IsAuthenticated.
 */
using UnityEngine;
using GooglePlayGames;

namespace DataLinks {
  public class DataLinkLB_GPG : DataLinkLBModule {
    public override bool SubmitScore(string id, int score, BaseDelegate onDone) {
      // Needs a non-empty ID, an active connection and authentication; if any check fails, onDone
      // runs at once and false is returned.
      if (id != string.Empty && DataLink.internetActive && PlayGamesPlatform.Instance.IsAuthenticated()) {
        PlayGamesPlatform.Instance.ReportScore(score, id, delegate (bool success) {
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
    
    public override bool ShowLeaderboard(string id) {
      if (id != string.Empty && PlayGamesPlatform.Instance.IsAuthenticated()) {
        PlayGamesPlatform.Instance.ShowLeaderboardUI(id);
        return true;
      }
      return false;
    }
    
    /// <summary>
    /// Without authentication nothing is shown, and false tells the caller so.
    /// </summary>
    public override bool ShowLeaderboards() {
      if (PlayGamesPlatform.Instance.IsAuthenticated()) {
        PlayGamesPlatform.Instance.ShowLeaderboardUI();
        return true;
      }
      return false;
    }
  }
}
