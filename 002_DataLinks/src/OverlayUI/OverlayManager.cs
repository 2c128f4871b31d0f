namespace OverlayUI {
	using UnityEngine;
	using System.Collections.Generic;
	using InputControl;

	//Handles the overlays that open and close and fades back the background if needed
	public class OverlayManager : MonoBehaviour {
		protected static OverlayManager overlayManager;
		[HideInInspector]
		public OverlayCamera overlayCamera;

		/// <summary>
		/// One entry per depth. currentOverlay is the overlay showing or animating, nextOverlay
		/// waits for it to close, and fadedBack is the dim layer this depth keeps from creation
		/// onward, even after its overlay closes.
		/// </summary>
		public class ActiveDepth {
			public int depth;
			public Overlay currentOverlay;
			public Overlay nextOverlay;
			public OverlayFadedBack fadedBack;
		}
		public List<ActiveDepth> depths;

		//The prefab we will use for the faded back stuff, all should use the same prefab for now
		public ObjectPool fadedBackPool;
		//checks to see if the overlays are busy, for use with input locking
		protected bool overlaysBusy;
		//if certain overlays are used we can pause the game on certain ones
		protected bool overlaysUsed;

		//gets the instance of the overlay manager
		public static OverlayManager overlays {
			get {
				if (overlayManager == null) {
					overlayManager = GameObject.FindObjectOfType<OverlayManager> ();
					// Once found, the manager survives scene loads, so later scenes reuse this
					// instance.
					DontDestroyOnLoad (overlayManager.gameObject);

				}
				return overlayManager;
			}
		}

		void Awake () {
			OverlayAwake ();
		}
		protected void OverlayAwake () {
			// The first manager to wake keeps the static slot; any later copy, such as one from a
			// newly loaded scene, destroys itself so only one remains.
			if (overlayManager == null || overlayManager == this) {
				overlayManager = this;
				DontDestroyOnLoad (this.gameObject);
			}
			else {
				Destroy (this.gameObject);
			}
		}

		//looks throuhg our depths for one with the correct index
		public ActiveDepth GetDepth (int depth) {
			if (depths == null) {
				depths = new List<ActiveDepth> ();
			}
			// Returns null when no entry for that depth exists yet; OpenOverlay then creates one.
			ActiveDepth d = null;

			for (int i = 0; i < depths.Count; i++) {
				if (depths [i].depth == depth) {
					d = depths [i];
					break;
				}
			}
			return d;
		}

		//opens an overlay, sorting it into the right depth to begin with and haltig other overlays if it's off a higher depth
		public void OpenOverlay (Overlay overlay) {
			ActiveDepth depth;
			depth = GetDepth (overlay.overlayDepth);
			// First overlay on a new depth: a faded back is pulled from the pool and moved to the
			// camera's x and y, keeping its own z.
			if (depth == null) {
				depth = new ActiveDepth ();
				depth.depth = overlay.overlayDepth;
				// The overlay stored and opened is the one toCurrent returns, not the argument
				// itself.
				overlay = overlay.toCurrent;
				depth.currentOverlay = overlay;
				depth.nextOverlay = null;
				depths.Add (depth);
				depth.currentOverlay.StartOpen ();
				OverlayFadedBack fadedBack = fadedBackPool.PullPoolObject<OverlayFadedBack> ();
				Vector3 pos = fadedBack.transform.position;
				pos.x = overlayCamera.transform.position.x;
				pos.y = overlayCamera.transform.position.y;
				fadedBack.transform.position = pos;
				depth.fadedBack = fadedBack;
				if (depth.currentOverlay.faded) {
					depth.fadedBack.OpenFade (depth.currentOverlay);
				}
			}
			else {
				// If another overlay is showing here, the new one is queued and the current one
				// closed; OverlayHasBeenClosed opens the queued one. A locked current overlay
				// rejects the request and nothing is queued.
				if (depth.currentOverlay != null) {
					if (depth.currentOverlay.locked) {

						return;
					}
					// A second request before the close finishes replaces the queued overlay, so
					// only the latest is kept.
					depth.nextOverlay = overlay;
					CloseOverlay (depth.currentOverlay);
				}
				else {
					// The depth exists but is empty, so its existing faded back is reused.
					overlay = overlay.toCurrent;
					depth.currentOverlay = overlay;
					depth.currentOverlay.StartOpen ();
					if (depth.currentOverlay.faded) {
						depth.fadedBack.OpenFade (depth.currentOverlay);
					}
				}
			}
			CheckOverlayBusy ();
		}

		//these overlays should allways be camera figures, centres them on the attched camera
		public void CentreOverlay (Overlay overlay) {

			Vector3 pos = overlay.transform.position;
			AutoRes_Anchor anchor = overlayCamera.GetAlignmentAnchor (overlay.alignment);
			Transform trans = anchor != null ? anchor.transform : null;
			//if ther is no attachment in the anchors we just use the camera
			if (trans == null) {
				trans = overlayCamera.useCamera.transform;
			}
			pos.x = trans.position.x;
			pos.y = trans.position.y;
			overlay.transform.position = pos;
			overlay.transform.parent = trans;
		}

		//the overlay event that tells us that the one that was opening has opened
		public void OverlayHasBeenOpened (Overlay overlay) {
			CheckOverlayBusy ();
		}

		//closes an overlay if it's not locked
		public void CloseOverlay (Overlay overlay) {
			if (!overlay.locked) {
				ActiveDepth activeDepth = null;
				for (int i = 0; i < depths.Count; i++) {
					if (depths [i].currentOverlay == overlay) {
						activeDepth = depths [i];
						break;
					}
				}
				//we don't want to close the faded back if we're moving onto an overlay that fades back
				if (activeDepth != null) {
					// The dim layer stays up when the queued overlay also fades, so it does not
					// fade out and straight back in.
					if (activeDepth.nextOverlay == null || !activeDepth.nextOverlay.faded) {
						activeDepth.fadedBack.CloseFade ();
					}
					overlay.StartClose ();
				}
			}
			// Runs even when the overlay was locked or is not current at any depth.
			CheckOverlayBusy ();
		}
		//the overlay event that tells us that the one that was closing has closed
		public void OverlayHasBeenClosed (Overlay overlay) {
			ActiveDepth activeDepth = null;
			for (int i = 0; i < depths.Count; i++) {
				if (depths [i].currentOverlay == overlay) {
					activeDepth = depths [i];
					break;
				}
			}
			//if there is a next overlay on this depth and is set to open in the queue we swap them and allow the right one open fadeback will stay open
			if (activeDepth != null) {
				if (activeDepth.nextOverlay != null) {
					activeDepth.currentOverlay = activeDepth.nextOverlay.toCurrent;
					activeDepth.currentOverlay.StartOpen ();
					if (activeDepth.currentOverlay.faded) {
						activeDepth.fadedBack.OpenFade (activeDepth.currentOverlay);
					}
					activeDepth.nextOverlay = null;
				}
				else {
					activeDepth.currentOverlay = null;
				}
			}
			CheckOverlayBusy ();
		}
		//checks to see if there are overlays 
		public void CheckOverlayBusy () {
			bool tempBusy = false;
			bool tempUsed = false;
			//checks to see if any of the overlays are opening or closing or pausing the game
			for (int i = 0; i < depths.Count; i++) {
				if (depths [i].currentOverlay != null) {
					if (depths [i].currentOverlay.status != Overlay.OverlayStatus.closed) {
						if (depths [i].currentOverlay.pausesGameplay) {
							tempUsed = true;
						}
						if (depths [i].currentOverlay.haltsInput) {
							if (depths [i].currentOverlay.status == Overlay.OverlayStatus.opening || depths [i].currentOverlay.status == Overlay.OverlayStatus.closing) {
								tempBusy = true;
							}
						}
					}
					//once we find that something is on and opening and closing we don't need to go any futher
					if (tempUsed && tempBusy) {
						break;
					}
				}
			}
			//updates input locking and page faze
			if (overlaysBusy != tempBusy) {
				overlaysBusy = tempBusy;
				//locks or unlocks the input as we set this to either on or off as we need it
				InputControls.locked = tempBusy;
			}
			if (overlaysUsed != tempUsed) {
				overlaysUsed = tempUsed;
				// If the game is not in progress when the flag flips, the new value is recorded
				// but no pause is set. It is not retried until the flag flips again.
				if (GameStuff.BaseGame.baseGame != null) {
					if (GameStuff.BaseGame.baseGame.status == GameStatus.inProgress) {
						GameStuff.BaseGame.baseGame.gameplayPaused = tempUsed;
					}
				}

			}
		}

		//when we load a new level this trys to close all the overlays so we haven't got any loose elements
		void OnLevelWasLoaded (int level) {
			// Faded backs snap shut without animation; the depth entries and their overlays stay
			// in the list.
			overlaysBusy = false;
			overlaysUsed = false;
			if (depths != null) {
				for (int i = 0; i < depths.Count; i++) {
					if (depths [i].fadedBack != null) {
						depths [i].fadedBack.InstantCloseFade ();
					}
				}
			}
		}
	}
}
