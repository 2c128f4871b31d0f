/*
 * Leaderboard back end for web builds that maps every call onto DataLink.url pages and ignores the
 * leaderboard ID.
 */
using UnityEngine;

namespace DataLinks {
  public class DataLinkLB_Web : DataLinkLBModule {
    public override bool SubmitScore(string id, int score, BaseDelegate onDone) {
      // onDone runs right after the score URL is opened, not after any reply from the server.
      DataLink.url.SubmitScoreURL(score);
      if (onDone != null) {
        onDone();
      }
      return true;
    }
    
    public override bool ShowLeaderboard(string id) {
      DataLink.url.OpenHighscore();
      
      return true;
    }
    public override bool ShowLeaderboards() {
      DataLink.url.OpenHighscore();
      
      return true;
    }
  }
}
