/*
 * Maps game stage events onto overlays: it opens the start, pause, defeat and victory overlays on
 * the matching stage. A shared utility overlay opens on pause, defeat and victory, and closes on
 * unpause and restart. Unpausing can be delayed until the pause overlay finishes closing.
 */
using UnityEngine;
using GameStuff;
using OverlayUI;




namespace GameStuff
{
    public class BaseGameR_Overlay : BaseGameResponse
	{
		public Overlay startOverlay;
		
		public Overlay pauseOverlay;
		public Overlay victoryOverlay;
		public Overlay defeatOverlay;
		
		public Overlay utilityOverlay;
		
		
		protected bool firstSetupDone;
		
		
		
        public override void OnSetup ()
		{
			if( startOverlay != null )
			{
				startOverlay.Open();
				
				// The faded background behind the start overlay snaps open instantly only on the
				// first setup. Later setups from restarts skip this.
				if( !firstSetupDone )
				{
					OverlayManager.overlays.GetDepth( startOverlay.overlayDepth ).fadedBack.InstantOpenFade();
				}
			}
			
			firstSetupDone = true;
		}
		
		
        public override void OnPause ()
		{
			if( pauseOverlay != null )
			{
				pauseOverlay.Open();
			}
			
			if( utilityOverlay != null )
			{
				utilityOverlay.Open();
			}
		}
		
        public override bool OnUnpause ( BaseDelegate onComplete )
		{
			if( utilityOverlay != null )
			{
				utilityOverlay.Close();
			}
			
			if( pauseOverlay != null )
			{
				Overlay pauseOverlayInstance = (Overlay)AutoInstance.GetInstance( pauseOverlay );
				
				// The unpause completion is handed to the pause overlay's close handler, and waits
				// for it while the overlay is closing.
				pauseOverlayInstance.onClose = onComplete;
				
				pauseOverlay.Close();
				
				// True makes BaseGame wait for onClose to finish the unpause. False means the
				// close did not leave the overlay in the closing state, so BaseGame unpauses at
				// once.
				return pauseOverlayInstance.status == Overlay.OverlayStatus.closing;
			}
			
			return false;
		}
		
		
        public override void OnDefeat ()
		{
			if( utilityOverlay != null )
			{
				utilityOverlay.Open();
			}
			
			if( defeatOverlay != null )
			{
				defeatOverlay.Open();
			}
		}
		
        public override void OnVictory ()
		{
			if( utilityOverlay != null )
			{
				utilityOverlay.Open();
			}
			
			if( victoryOverlay != null )
			{
				victoryOverlay.Open();
			}
		}
		
		
        public override void OnRestart ()
		{
			if( utilityOverlay != null )
			{
				utilityOverlay.Close();
			}
		}
    }
}
