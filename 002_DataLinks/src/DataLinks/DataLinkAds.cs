using UnityEngine;

namespace DataLinks {
  /// <summary>
  /// Fullscreen ads through the ad network.
  /// </summary>
  public class DataLinkAds : DataLinkModule {
    /// <summary>
    /// onClosed runs whether or not an ad could be shown, so the caller always goes on.
    /// </summary>
    public void ShowFullscreen(BaseDelegate onClosed) {
      ShowFullscreen(onClosed, onClosed, 1);
    }
    
    /// <summary>
    /// The network is asked up to attempts times; onFail runs only when none of them showed an ad.
    /// </summary>
    public void ShowFullscreen(BaseDelegate onDone, BaseDelegate onFail, int attempts) {
      AdNetwork.ShowInterstitial(delegate () {
        if (onDone != null) {
          onDone();
        }
      }, delegate () {
        if (attempts > 1) {
          ShowFullscreen(onDone, onFail, attempts - 1);
        }
        else if (onFail != null) {
          onFail();
        }
      });
    }
    
    public void CacheFullscreen() {
      AdNetwork.CacheInterstitial();
    }
  }
}
