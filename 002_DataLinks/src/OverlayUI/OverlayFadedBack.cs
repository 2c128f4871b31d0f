/*
 * Pooled backdrop for overlays: a sprite that fades between transparent and fadeOpacity, plus a
 * button that blocks clicks while it shows. OpenFade copies the overlay's sorting layer, sorting
 * order and button depth and starts the fade in. CloseFade starts the fade out, and once alpha
 * reaches zero the update hides both the sprite and the button.
 */
using UnityEngine;
using Buttons2D;

namespace OverlayUI {
	public class OverlayFadedBack : ObjectPoolObj {
		
		public SpriteRenderer fadedBack;
		public Button2D buttonBlock;
		
		public float fadeTime;
		public float fadeOpacity;
		
		protected bool hidden;
		protected bool open;
		
		//Initialize from pool
		public override void Initialize(){
			// Replaces the base initialization: the back starts fully hidden and lifeTimer is not
			// set.
			InstantCloseFade();
		}
		
		public void OpenFade(Overlay overlay){
			// A hidden back restarts from alpha zero; one that is still fading out resumes from
			// its current alpha.
			if(hidden){
				Color c = fadedBack.color;
				c.a = 0;
				fadedBack.color = c;
				
				fadedBack.enabled = true;
			}
			
			if(overlay.fadeBackSpriteLayer != null){
				fadedBack.sortingLayerID = overlay.fadeBackSpriteLayer.sortingLayerID;
			}
			fadedBack.sortingOrder = overlay.fadeBackSpriteOrder;
			
			buttonBlock.collisionDepth = overlay.fadeBackButtonDepth;
			
			buttonBlock.gameObject.SetActive(true);
			
			open = true;
			hidden = false;
		}
		
		public void InstantOpenFade(){
			fadedBack.enabled = true;
			buttonBlock.gameObject.SetActive(true);
			
			open = true;
			hidden = false;
			
			Color c = fadedBack.color;
			c.a = fadeOpacity;
			fadedBack.color = c;
		}
		 
		public void CloseFade(){
			open = false;
		}
		
		public void InstantCloseFade(){
			Color c = fadedBack.color;
			c.a = 0;
			fadedBack.color = c;
			
			fadedBack.enabled = false;
			buttonBlock.gameObject.SetActive(false);
			
			open = false;
			hidden = true;
		}
		
		protected override void PoolObjUpdate(){			
			// Replaces the base update, so no life span applies.
			UpdateFade();
		}
		
		protected void UpdateFade(){
			if(open){
				if(fadedBack.color.a < fadeOpacity){
					Color c = fadedBack.color;
					
					// Each frame adds fadeOpacity*deltaTime/fadeTime. With opacity 0.6, fadeTime
					// 0.5 and deltaTime 0.1 the step is 0.12, reaching full opacity after 5
					// frames.
					c.a = Mathf.Min(fadeOpacity, c.a + fadeOpacity * Time.deltaTime / fadeTime);
					
					fadedBack.color = c;
				}
			} else {
				// A back closed before it began to fade in still hides.
				if(!hidden){
					Color c = fadedBack.color;
				
					c.a = Mathf.Max(0, c.a - fadeOpacity * Time.deltaTime / fadeTime);
				
					fadedBack.color = c;
					
					if(fadedBack.color.a <= 0){
						fadedBack.enabled = false;
						buttonBlock.gameObject.SetActive(false);
						
						hidden = true;
					}
				}
			}
		}
	}
}
