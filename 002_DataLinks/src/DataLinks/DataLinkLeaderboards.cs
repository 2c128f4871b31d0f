/*
 * Front for leaderboards: SetupLeaderBoards picks one platform module from the three serialized
 * ones, and every later call forwards to it, returning false when none was picked.
 */
using UnityEngine;

namespace DataLinks {
  public class DataLinkLeaderboards : MonoBehaviour {
    [SerializeField]protected DataLinkLBModule webModule;
    [SerializeField]protected DataLinkLBModule androidModule;
    [SerializeField]protected DataLinkLBModule iOSModule;
    
    protected DataLinkLBModule activeModule;

    public DataLinkLeaderboards() {
    }

    /// <summary>
    /// Must run before the other calls; until then activeModule is null and each call does nothing.
    /// </summary>
    public void SetupLeaderBoards() {
      activeModule = DataLink.GetPlatformModule<DataLinkLBModule>(webModule, androidModule, iOSModule);
    }
    
    public void InternetConnectionChange(bool internetAvailable) {
      if (activeModule != null) {
        activeModule.InternetConnectionChange(internetAvailable);
      }
    }
    
    public bool SubmitScore(DataLinkLB leaderboard, int score, BaseDelegate onDone) {
      // The analytics event is sent even when there is no module; a leaderboard object named Main
      // gives Leaderboard:Main:Submit. leaderboard must not be null here.
      DataLink.analytics.DesignEvent("Leaderboard:" + leaderboard.name + ":Submit", score);
      if (activeModule != null) {
        return activeModule.SubmitScore(leaderboard.GetLeaderboardID(), score, onDone);
      }
      else if (onDone != null) {
        onDone();
      }
      return false;
    }
    
    public bool ShowLeaderboard(DataLinkLB leaderboard) {
      if (activeModule != null) {
        return activeModule.ShowLeaderboard(leaderboard.GetLeaderboardID());
      }
      return false;
    }
    public bool ShowLeaderboards() {
      if (activeModule != null) {
        return activeModule.ShowLeaderboards();
      }
      return false;
    }
  }
}
