/*
 * Holds one leaderboard's per-platform IDs and forwards score submission and display to
 * DataLink.leaderboards, which gets the ID through GetLeaderboardID.
 */
using UnityEngine;

namespace DataLinks {
  public class DataLinkLB : MonoBehaviour {
    public string web_ID;
    public string android_ID;
    public string iOS_ID;
    
    public void SubmitScore(int score) {
      SubmitScore(score, null);
    }
    public void SubmitScore(int score, BaseDelegate onDone) {
      DataLink.leaderboards.SubmitScore(this, score, onDone);
    }
    
    public void Show() {
      DataLink.leaderboards.ShowLeaderboard(this);
    }
    
    /// <summary>
    /// PC and Web share web_ID; any other sub-platform falls through to the literal "unknown",
    /// which is not empty and so passes the modules' empty-ID checks.
    /// </summary>
    public string GetLeaderboardID() {
      SubPlatformType activeType = GameUtility.GetSubPlatform();
      switch (activeType) {
        case SubPlatformType.PC:
          return web_ID;
        case SubPlatformType.Web:
          return web_ID;
        case SubPlatformType.Android:
          return android_ID;
        case SubPlatformType.iOS:
          return iOS_ID;
      }
      
      return "unknown";
    }
  }
}
