/*
 * On release, initializes DataLink, then shows the assigned leaderboard, or the list of all
 * leaderboards when none is assigned.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace DataLinks {
  public class Button2DR_Leaderboard : Button2DR_InternetAccess {
    public DataLinkLB leaderboard;
    
    public override void OnLeftClickUp () {
      DataLink.Initialize(OnInitCheck);
    }
    
    protected void OnInitCheck() {
      if (leaderboard != null) {
        DataLink.leaderboards.ShowLeaderboard(leaderboard);
      }
      else {
        DataLink.leaderboards.ShowLeaderboards();
      }
    }
  }
}
