/*
 * Flashes a sprite on left-click release: it starts transparent, jumps to full opacity on release
 * and fades back to zero over flashTime seconds.
 */
using UnityEngine;

namespace Buttons2D
{
	public class Button2DR_ClickFlash : Button2DResponse
	{
		public SpriteRenderer flashSprite;
		public float flashTime;
		
		protected override void ButtonResponseAwake()
		{
			base.ButtonResponseAwake();
			Color c = flashSprite.color;
			c.a = 0.0f;
			flashSprite.color = c;
		}
		
		public override void OnLeftClickUp()
		{
			Color c = flashSprite.color;
			c.a = 1.0f;
			flashSprite.color = c;
		}
		
		protected void Update()
		{
			Color c = flashSprite.color;
			if (c.a > 0.0f)
			{
				// Alpha drops by deltaTime/flashTime each frame; with flashTime 0.5 at 60 fps it
				// falls about 0.033 a frame and clears in half a second.
				c.a = Mathf.Max(0.0f, c.a-((Time.deltaTime)/flashTime));
				flashSprite.color = c;
			}
		}
	}
}
