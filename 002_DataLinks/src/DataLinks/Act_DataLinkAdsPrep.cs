/*
 * Asks the ad module to cache a fullscreen ad, then completes at once without waiting for the
 * caching to finish.
 */
using System;
using UnityEngine;

namespace DataLinks {
	public class Act_DataLinkAdsPrep : Activators.Activator {
	  protected override void OnActivate(int activationIndex) {
      DataLink.ads.CacheFullscreen();
      Complete();
	 }
  
  }
}
