/*
 * Forwards a busted-menu button press to the menu as a fixed option number.
 */
using UnityEngine;
using Buttons2D;

public class C_BR_BustedOption : Button2DResponse {
	public C_BustedMenu bustedMenu;

	/// <summary>
	/// Must match a case in C_BustedMenu.ChooseOption; any other value does nothing.
	/// </summary>
	public int option;

	public override void OnLeftClickUp() {
		bustedMenu.ChooseOption(option);
	}
}
