/*
 * Forwards named design events, with or without a numeric value, straight to GameAnalytics;
 * nothing is queued or checked here first.
 */
using UnityEngine;

namespace DataLinks {
  /// <summary>
  /// Design events for GameAnalytics.
  /// </summary>
  public class DataLinkAnalytics : DataLinkModule {
    public void DesignEvent(string eventName) {
      GA.API.Design.NewEvent(eventName);
    }
    
    public void DesignEvent(string eventName, float eventValue) {
      GA.API.Design.NewEvent(eventName, eventValue);
    }
  }
}
