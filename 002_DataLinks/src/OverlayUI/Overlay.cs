/*
 * Tracks an overlay panel through the closed, opening, opened and closing states, with Open and
 * Close routed through OverlayManager.overlays. StartOpen and StartClose begin a transition.
 * OpenedComplete and ClosedComplete settle it, report it to the manager and fire onOpen or
 * onClose. The status property and Close act on the object returned by GetInstance(this, false),
 * and status reads closed when that call returns null.
 */
using UnityEngine;

namespace OverlayUI {
	
	public class Overlay : AutoInstance {
		
		public enum OverlayStatus { opened, closed, opening, closing };
		protected OverlayStatus currentStatus;
		public OverlayStatus status{
			get{
				Overlay overlay = (Overlay)GetInstance(this, false);
				if(overlay == null){
					return OverlayStatus.closed;
				}
				
				return overlay.currentStatus;
			}
		}
		
		public int overlayDepth;
		
		public bool locked;
		
		public SpriteRenderer fadeBackSpriteLayer;
		public int fadeBackSpriteOrder;
		public int fadeBackButtonDepth;
		public bool faded = true;
		
		public Alignment alignment;
		
		public bool pausesGameplay = true;
		public bool haltsInput = true;
		
		public delegate void OnStartOpen(Overlay overlay);
		public OnStartOpen onStartOpen;
		public BaseDelegate onOpen;
		public BaseDelegate onClose;
		
		public Overlay toCurrent{
			get{
				if(isPrefab){
					return (Overlay)GetInstance(this);
				} else {
					return this;
				}
			}
		}
		
		void Awake(){
			AwakeObj();
			currentStatus = OverlayStatus.closed;
		}
		
		void Start(){
			// Hides the overlay at start when original is null and it has not been opened.
			if(original == null && currentStatus == OverlayStatus.closed){
				gameObject.SetActive(false);
			}
		}
		
		public void Open(){
			OverlayManager.overlays.OpenOverlay(this);
		}
		
		public void Close(){
			Overlay overlay = (Overlay)GetInstance(this, false);
			// A locked overlay ignores Close.
			if(overlay != null && !overlay.locked){
				OverlayManager.overlays.CloseOverlay(overlay);
			}
		}
		
		/// <summary>
		/// Copies the three callbacks from the given overlay onto this one.
		/// </summary>
		protected override void DuplicateObj(AutoInstance obj){
			Overlay overlay = (Overlay)obj;
			
			onOpen = overlay.onOpen;
			onStartOpen = overlay.onStartOpen;
			onClose = overlay.onClose;
		}
		
		public virtual void StartOpen(){
			gameObject.SetActive(true);
			
			// Only a closed overlay is centred and enters opening; from any other state the open
			// settles at once through OpenedComplete. Getting from opening to opened needs a later
			// OpenedComplete call, which OverlayActivator makes when its activation ends.
			if(currentStatus == OverlayStatus.closed){
				OverlayManager.overlays.CentreOverlay(this);
				
				currentStatus = OverlayStatus.opening;
				if(onStartOpen != null){
					onStartOpen(this);
				}
			} else {
				OpenedComplete();
			}
		}
		
		public virtual void StartClose(){
			gameObject.SetActive(true);
			
			// Only an opened overlay enters closing; from any other state it settles as closed at
			// once.
			if(currentStatus == OverlayStatus.opened){
				currentStatus = OverlayStatus.closing;
			} else {
				ClosedComplete();
			}
		}
		
		public virtual void OpenedComplete(){
			currentStatus = Overlay.OverlayStatus.opened;
			OverlayManager.overlays.OverlayHasBeenOpened(this);
			
			if(onOpen != null){
				onOpen();
			}
		}
		
		public virtual void ClosedComplete(){
			currentStatus = Overlay.OverlayStatus.closed;
			OverlayManager.overlays.OverlayHasBeenClosed(this);
			
			if(onClose != null){
				onClose();
			}
		}
	}
}
