/*
 * Button response that starts a unit's auto-run after a fullscreen ad. In the editor the ad is
 * skipped and the reward is given at once.
 */
using UnityEngine;
using Buttons2D;
using DataLinks;

public class C_BR_Automate : Button2DResponse {
	/// <summary>
	/// Static, so a pending ad blocks every automate button, not just this one. Both callbacks
	/// clear it.
	/// </summary>
	public static bool automateWaitForAd;

	public C_AutomateArea automateArea;

	public override void OnLeftClickUp() {
		if (!automateWaitForAd) {
			automateWaitForAd = true;
			if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor) {
				OnAdDone();
			} else {
				DataLink.ads.ShowFullscreen(OnAdDone, OnAdFail, 2);
			}
		}
	}

	protected void OnAdDone() {
		automateWaitForAd = false;
		// Converts hours to seconds, for example 4 hours gives 14400.
		automateArea.unit.SetAutoRunTimer(automateArea.unit.autoRunHours * 3600);
		automateArea.ShowAutomatedPopup();
	}

	protected void OnAdFail() {
		automateWaitForAd = false;
	}
}
