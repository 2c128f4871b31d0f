/*
 * Button that mutes or unmutes a sound group and hides its toggle sprite while muted.
 */
using UnityEngine;
using Buttons2D;
using GameSounds;

public class C_MuteButton : Button2DResponse {
	public SoundGroup soundGroup;
	public SpriteRenderer toggleRender;
	
	/// <summary>
	/// Matches the sprite to the group's current state before any click.
	/// </summary>
	protected override void ButtonResponseAwake ()
	{
		base.ButtonResponseAwake ();
		if (soundGroup.muted) {
			Mute();
		} else {
			UnMute();
		}
	}
	
	public override void OnLeftClickUp ()
	{
		base.OnLeftClickUp ();
		if (soundGroup.muted) {
			UnMute();
		} else {
			Mute();
		}
	}
	
	protected void Mute() {
		soundGroup.muted = true;
		toggleRender.enabled = false;
	}
	
	protected void UnMute() {
		soundGroup.muted = false;
		toggleRender.enabled = true;
	}
}
