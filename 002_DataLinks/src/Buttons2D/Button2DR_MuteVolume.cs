/*
 * Toggles a SoundGroup's mute flag on left-click release and swaps the button's Button2DR_Sprite
 * between offSprites and its default set to show that state.
 */
using GameSounds;

namespace Buttons2D
{
	public class Button2DR_MuteVolume : Button2DResponse
	{
		public SoundGroup soundGroup;
		public Button2DR_Sprite buttonSpriteRenderer;
		public ButtonSprites offSprites;

		protected override void ButtonResponseAwake()
		{
			base.ButtonResponseAwake();

			// Falls back to the Button2DR_Sprite on the same GameObject; both Mute and UnMute
			// dereference it.
			if (buttonSpriteRenderer == null)
			{
				buttonSpriteRenderer = gameObject.GetComponent<Button2DR_Sprite>();
			}
			
			// Applying the current state at Awake makes the visuals match a group that was muted
			// before this button existed.
			if (soundGroup.muted)
			{
				Mute();
			}
			else
			{
				UnMute();
			}
		}
		
		public override void OnLeftClickUp()
		{
			base.OnLeftClickUp();
			
			if (soundGroup.muted)
			{
				UnMute();
			}
			else
			{
				Mute();
			}
		}
		
		protected void Mute()
		{
			soundGroup.muted = true;
			buttonSpriteRenderer.sprites = offSprites;
			buttonSpriteRenderer.RefreshVisuals();
		}
		
		protected void UnMute()
		{
			soundGroup.muted = false;
			buttonSpriteRenderer.sprites = buttonSpriteRenderer.defaultSprites;
			buttonSpriteRenderer.RefreshVisuals();
		}
	}
}
