/*
 * Keeps one persistent confirmation handler that fills a shared overlay with a message and yes/no
 * callbacks before showing it. OpenConfirmation stores its arguments on the handler and sets the
 * overlay's onStartOpen to InitConfirmOverlay. That method then copies the stored values into the
 * ConfirmationUI on the overlay being opened.
 */
using UnityEngine;

namespace OverlayUI {

	public class Confirmation : MonoBehaviour {
		
		protected static Confirmation confirmHandler;
		
		/// <summary>
		/// Found lazily with FindObjectOfType on first use and kept across scene loads.
		/// </summary>
		public static Confirmation confirm{
			get{
				if(confirmHandler != null){
					return confirmHandler;
				}
				confirmHandler = GameObject.FindObjectOfType<Confirmation>();
				
				DontDestroyOnLoad(confirmHandler.gameObject);
				
				return confirmHandler;
			}
		}
		
		public Overlay confirmationOverlay;
		
		protected Sprite message;
		
		protected BaseDelegate yesCallback;
		protected BaseDelegate noCallback;
		
		protected bool remainOnYes;
		protected bool remainOnNo;
		
		void Awake(){
			ConfirmationAwake();
		}
		
		protected void ConfirmationAwake(){
			// The first handler to wake wins; any later one destroys its own GameObject.
			if(confirmHandler == null || confirmHandler == this){
				confirmHandler = this;
				DontDestroyOnLoad(gameObject);
			} else {
				Destroy (gameObject);
			}
		}
		
		public static void OpenConfirmation(Sprite message, BaseDelegate yesCallback, BaseDelegate noCallback){
			OpenConfirmation(message, yesCallback, noCallback, false, false);
		}
		
		public static void OpenConfirmation(Sprite message, BaseDelegate yesCallback, BaseDelegate noCallback, bool remainOnYes, bool remainOnNo){
			confirm.message = message;
			confirm.yesCallback = yesCallback;
			confirm.noCallback = noCallback;
			confirm.remainOnYes = remainOnYes;
			confirm.remainOnNo = remainOnNo;
			
			// Overlay.StartOpen calls onStartOpen only when leaving the closed state, so the
			// values reach the UI just as it begins opening.
			confirm.confirmationOverlay.onStartOpen = new Overlay.OnStartOpen(confirm.InitConfirmOverlay);
			confirm.confirmationOverlay.Open();
		}
		
		protected void InitConfirmOverlay(Overlay overlay){
			ConfirmationUI overlayConfirm = overlay.gameObject.GetComponent<ConfirmationUI>();
			overlayConfirm.SetConfirmation(message, yesCallback, noCallback, remainOnYes, remainOnNo);
		}
	}
}
