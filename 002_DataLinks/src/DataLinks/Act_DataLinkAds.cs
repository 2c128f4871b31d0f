/*
 * Shows a fullscreen ad, then runs the activateAfterAd activation once the ad closes, and reports
 * completion only after that activation itself completes.
 */
using System;
using UnityEngine;

namespace DataLinks {
  public class Act_DataLinkAds : Activators.Activator {
    public Activators.Activation activateAfterAd;
    
	  protected override void OnActivate(int activationIndex) {
      DataLink.ads.ShowFullscreen(OnAdClosed);
	  }
    
    protected void OnAdClosed() {
      activateAfterAd.Activate(OnActivateComplete);
    }
    
    protected void OnActivateComplete(Activators.Activator act) {
      Complete();
    }
    
  }
}
