/*
 * Button response that opens the units, utility or automate menu through the menu manager
 * singleton, as chosen by its open field.
 */
using UnityEngine;
using Buttons2D;

public class C_BR_MenuButton : Button2DResponse {
	public enum OpenMenu {
		units,
		utility,
		automate
	}

	public OpenMenu open;

	public override void OnLeftClickUp() {
		switch(open) {
		case OpenMenu.units:
			C_MenuManager.menuManager.OpenUnitsMenu();
			break;
		case OpenMenu.utility:
			C_MenuManager.menuManager.OpenUtilityMenu();
			break;
		case OpenMenu.automate:
			C_MenuManager.menuManager.OpenAutomateMenu();
			break;
		}
	}
}
