using UnityEngine;

namespace DataLinks {
  /// <summary>
  /// Achievements through Unity's Social API.
  /// </summary>
  public class DataLinkAchievements : DataLinkModule {
    public void ShowAchievements() {
      Social.ShowAchievementsUI();
    }
  }
}
