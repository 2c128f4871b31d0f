/*
 * Starts DataLink initialization on its own after a delay, counting down only while no
 * initialization attempt has been made.
 */
using UnityEngine;

namespace DataLinks {
  public class AutoInit : MonoBehaviour {
    public float initDelay;
    
    protected float initDelayLeft;

    // Use this for initialization
    void Start () {
      initDelayLeft = initDelay;
    }
    
    // Update is called once per frame
    void Update () {
      // A delay of zero or less never counts down, so nothing starts; once initAttempts is
      // non-zero, the countdown stops.
      if (DataLink.initAttempts == 0 && initDelayLeft > 0) {
        initDelayLeft -= Time.deltaTime;
        if (initDelayLeft <= 0) {
          DataLink.Initialize(OnDone);
        }
      }
    }
    
    protected void OnDone() {
    
    }
  }
}
