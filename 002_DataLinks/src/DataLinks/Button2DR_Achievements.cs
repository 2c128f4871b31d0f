/*
 * On release, initializes DataLink and then opens the achievements view; the base class locks the
 * button while offline.
 */
using UnityEngine;

namespace DataLinks {
  public class Button2DR_Achievements : Button2DR_InternetAccess {
    public override void OnLeftClickUp () {
      DataLink.Initialize(OnInitCheck);
    }
    
    protected void OnInitCheck() {
      DataLink.achievements.ShowAchievements();
    }
  }
}
