using UnityEngine;
using DataLinks;

public class TransitionR_Ads : TransitionResponse {
	
	public float minimumGameTime;

	/// <summary>
	/// Preloads the fullscreen ad as the transition starts, once enough game time has passed, so it
	/// can be shown when the transition closes. Never blocks the transition.
	/// </summary>
	public override bool InterruptStartTransition(BaseDelegate continueCallback){
		if(GameStuff.BaseGame.baseGame != null && GameStuff.BaseGame.baseGame.gameTime >= minimumGameTime){
			DataLink.ads.CacheFullscreen();
		}
		return false;
	}
	
	public override bool InterruptTransitionClosed(BaseDelegate continueCallback){
		// Returning true means this response takes over continuing: the ad's close continues it.
		// Below minimumGameTime the transition goes on by itself.
		if(GameStuff.BaseGame.baseGame != null && GameStuff.BaseGame.baseGame.gameTime >= minimumGameTime){
			DataLink.ads.ShowFullscreen(continueCallback);
			return true;
		}
		return false;
	}
}
