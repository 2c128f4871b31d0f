/*
 * Base for buttons that need a connection: it subscribes to DataLink connection changes when
 * started, keeps the button locked while offline, and unsubscribes when destroyed.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace DataLinks {
  public class Button2DR_InternetAccess : Buttons2D.Button2DResponse {
    // Use this for initialization
    void Start () {
      StartIAB();
    }
    
    protected virtual void StartIAB() {
      // A false result from subscribing locks the button right away.
      if (!DataLink.SubscribeToInternetConnection(InternetChanged)) {
        button.locked = true;
      }
    }
    
    void OnDestroy() {
      DestroyIAB();
    }
    
    protected virtual void DestroyIAB() {
      DataLink.UnsubscribeToInternetConnection(InternetChanged);
    }

    public void InternetChanged(bool connected) {
      button.locked = !connected;
    }
  }
}
