/*
 * Holds the message sprite, the callbacks and the stay-open flags for one confirmation overlay,
 * and acts on the answer given.
 */
using UnityEngine;

namespace OverlayUI {
	public class ConfirmationUI : MonoBehaviour {
		
		protected Overlay overlay;
		public Overlay confirmOverlay{
			get{
				return overlay;
			}
		}
		
		public SpriteRenderer messageSprite;
	
		protected BaseDelegate yesCallback;
		protected BaseDelegate noCallback;
		
		protected bool remainOnYes;
		protected bool remainOnNo;
		
		void Awake(){
			overlay = gameObject.GetComponent<Overlay>();
		}
		
		public void SetConfirmation(Sprite message, BaseDelegate yesCallback, BaseDelegate noCallback, bool remainOnYes, bool remainOnNo){
			messageSprite.sprite = message;
			
			this.yesCallback = yesCallback;
			this.noCallback = noCallback;
			this.remainOnYes = remainOnYes;
			this.remainOnNo = remainOnNo;
		}
		
		/// <summary>
		/// Close is requested before the callback runs. With remainOnYes true, the overlay stays
		/// open and only yesCallback runs; a null callback is skipped.
		/// </summary>
		public void Yes(){
			if(!remainOnYes){
				overlay.Close();
			}
			
			if(yesCallback != null){
				yesCallback();
			}
		}
		
		public void No(){
			if(!remainOnNo){
				overlay.Close();
			}
			
			if(noCallback != null){
				noCallback();
			}
		}
	}
}
