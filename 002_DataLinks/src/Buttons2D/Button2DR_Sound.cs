/*
 * Plays GameSounds on hover, hover-off and click events. Each sound is resolved through a property
 * that prefers this component's own field and otherwise asks soundCollection, which resolves the
 * same way. A chain of shared collections therefore supplies defaults that single buttons can
 * override. Right clicks reuse the click sounds only when soundRightClick is set.
 */
using UnityEngine;

using GameSounds;

namespace Buttons2D
{
	public class Button2DR_Sound : Button2DResponse
	{
		public Button2DR_Sound soundCollection;
		public GameSound onHoverOverSound;
		public GameSound onHoverOffSound;
		public GameSound onClickDownSound;
		public GameSound onClickUpSound;
		
		public bool soundRightClick;
		
		
		public GameSound hoverOverSound
		{
			get
			{
				// Null comes back only when neither this component nor any collection down the
				// chain sets the sound.
				if (onHoverOverSound != null)
				{
					return onHoverOverSound;
				}
				else
				{
					if (soundCollection != null)
					{
						return soundCollection.hoverOverSound;
					}
				}
				return null;
			}
		}
		
		public GameSound hoverOffSound
		{
			get
			{
				if (onHoverOffSound != null)
				{
					return onHoverOffSound;
				}
				else
				{
					if (soundCollection != null)
					{
						return soundCollection.hoverOffSound;
					}
				}
				return null;
			}
		}
		
		public GameSound clickDownSound
		{
			get
			{
				if (onClickDownSound != null)
				{
					return onClickDownSound;
				}
				else
				{
					if (soundCollection != null)
					{
						return soundCollection.clickDownSound;
					}
				}
				return null;
			}
		}
		
		public GameSound clickUpSound
		{
			get
			{
				if (onClickUpSound != null)
				{
					return onClickUpSound;
				}
				else
				{
					if (soundCollection != null)
					{
						return soundCollection.clickUpSound;
					}
				}
				return null;
			}
		}
		
		public override void OnHover()
		{
			if (hoverOverSound != null)
			{
				hoverOverSound.Play();
			}
		}
		
		public override void OnHoverOff()
		{
			if (hoverOffSound != null)
			{
				hoverOffSound.Play();
			}
		}
		
		public override void OnLeftClick()
		{
			if (clickDownSound != null)
			{
				clickDownSound.Play();
			}
		}
		
		public override void OnLeftClickUp()
		{
			if (clickUpSound != null)
			{
				clickUpSound.Play();
			}
		}
		
		public override void OnRightClick()
		{
			// Unlike Button2DR_ScreenShake, a right click with soundRightClick off plays nothing
			// and is not passed to soundCollection.
			if (soundRightClick)
			{
				if (clickDownSound != null)
				{
					clickDownSound.Play();
				}
			}
		}
		
		public override void OnRightClickUp()
		{
			if (soundRightClick)
			{
				if (clickUpSound != null)
				{
					clickUpSound.Play();
				}
			}
		}
		
		
	}
}
