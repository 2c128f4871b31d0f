/*
 * Drives a button's look from its state: a ButtonSprites set supplies base, hover, clicked and
 * locked sprites, and Button2DR_Sprite refreshes its renderers on every lock, hover and click
 * event. Each refresh resets the base sprite and hides the overlay renderers, then shows one
 * state, with locked taking priority over clicked and clicked over hover. A state sprite goes to
 * its own overlay renderer when one is assigned; otherwise it replaces the base renderer's sprite.
 */
using UnityEngine;

namespace Buttons2D
{
	[System.Serializable]
	public class ButtonSprites
	{
		public Sprite baseSprite;
		public Sprite hoverSprite;
		public Sprite clickedSprite;
		public Sprite lockedSprite;
	}
}

namespace Buttons2D
{
	public class Button2DR_Sprite : Button2DResponse
	{
		public SpriteRenderer baseRenderer;
		public SpriteRenderer hoverRenderer;
		public SpriteRenderer clickRenderer;
		public SpriteRenderer lockedRenderer;
		public ButtonSprites defaultSprites;
		
		/// <summary>
		/// The active set; other components swap it through sprites, as Button2DR_MuteVolume does.
		/// </summary>
		protected ButtonSprites useSprites;
		
		public ButtonSprites sprites
		{
			get{return useSprites;}
			set
			{
				// Assigning the current set does nothing, and assigning null restores
				// defaultSprites.
				if (value != useSprites)
				{
					if (value != null)
					{
						useSprites = value;
					}
					else
					{
						useSprites = defaultSprites;
					}
					RefreshVisuals();
				}
			}
		}
		

		protected override void ButtonResponseAwake()
		{
			base.ButtonResponseAwake();
			// Keeps a set that was assigned through sprites before this Awake ran.
			if (useSprites == null)
			{
				useSprites = defaultSprites;
			}
			if (hoverRenderer != null)
			{
				hoverRenderer.enabled = false;
			}
			if (lockedRenderer != null)
			{
				lockedRenderer.enabled = false;
			}
			RefreshVisuals();
		}
		
		public void RefreshVisuals()
		{
			// Covers calls that arrive before this component's Awake has assigned button, such as
			// one from another response's Awake, since Unity does not fix the Awake order between
			// components.
			if (button == null)
			{
				button = gameObject.GetComponent<Button2D>();
			}
			
			if (baseRenderer != null)
			{
				baseRenderer.sprite = useSprites.baseSprite;
			}
			
			if (hoverRenderer != null)
			{
				hoverRenderer.enabled = false;
			}
			if (clickRenderer != null)
			{
				clickRenderer.enabled = false;
			}
			if (lockedRenderer != null)
			{
				lockedRenderer.enabled = false;
			}
			
			if (button.locked)
			{
				if (lockedRenderer != null)
				{
					lockedRenderer.enabled = true;
				}
				// Without a locked sprite, the locked overlay is still enabled with whatever
				// sprite it already holds, and the base keeps baseSprite.
				if (useSprites.lockedSprite != null)
				{
					if (lockedRenderer != null)
					{
						lockedRenderer.sprite = useSprites.lockedSprite;
					}
					else if (baseRenderer != null)
					{
						baseRenderer.sprite = useSprites.lockedSprite;
					}
				}
			}
			else if (button.clicked)
			{
				if (clickRenderer != null)
				{
					clickRenderer.enabled = true;
				}
				if (useSprites.clickedSprite != null)
				{
					if (clickRenderer != null)
					{
						clickRenderer.sprite = useSprites.clickedSprite;
					}
					else if (baseRenderer != null)
					{
						baseRenderer.sprite = useSprites.clickedSprite;
					}
				}
			}
			else if (button.hoverOver)
			{
				if (hoverRenderer != null)
				{
					hoverRenderer.enabled = true;
				}
				if (useSprites.hoverSprite != null)
				{
					if (hoverRenderer != null)
					{
						hoverRenderer.sprite = useSprites.hoverSprite;
					}
					else if (baseRenderer != null)
					{
						baseRenderer.sprite = useSprites.hoverSprite;
					}
				}
			}
		}
		
		public override void OnLock()
		{
			RefreshVisuals();
		}
		
		public override void OnUnlock()
		{
			RefreshVisuals();
		}
		
		public override void OnHover()
		{
			RefreshVisuals();
		}
		
		public override void OnHoverOff()
		{
			RefreshVisuals();
		}
		
		public override void OnLeftClick()
		{
			RefreshVisuals();
		}
		
		public override void OnLeftClickUp()
		{
			RefreshVisuals();
		}
		
		public override void OnRightClick()
		{
			RefreshVisuals();
		}
		
		public override void OnRightClickUp()
		{
			RefreshVisuals();
		}
	}
}
