/*
 * Switches between the game's menus. Each Open method first hides every menu and bar, then enables
 * one menu and the bars it uses. Other scripts reach it through the lazily found static instance.
 * The Menu key flips between the units and utility menus, and Escape returns to units from utility
 * or automate.
 */
using UnityEngine;
using System.Collections.Generic;
using InputControl;

public class C_MenuManager : InputController {
	protected static C_MenuManager _menuManager;

	public GameObject unitsMenu;
	public GameObject utilityMenu;
	public GameObject resumeMenu;
	public GameObject automateMenu;
	public C_BustedMenu bustedMenu;
	public GameObject planBMenu;
	public GameObject startMenu;

	public GameObject bottomBar;
	public GameObject upperBar;
	public GameObject upperBustedBar;

	public GameObject automatePopup;

	protected GameObject activeMenu;

	/// <summary>
	/// On the first access the scene is searched with FindObjectOfType, and the result is cached.
	/// </summary>
	public static C_MenuManager menuManager { get {
			if (_menuManager == null) {
				_menuManager = FindObjectOfType<C_MenuManager>();
			}
			return _menuManager;
		}
	}

	protected void CloseAllMenus() {
		unitsMenu.SetActive(false);
		utilityMenu.SetActive(false);
		resumeMenu.SetActive(false);
		automateMenu.SetActive(false);
		// Closed through its own method so its ad and bribe flags are cleared too.
		bustedMenu.CloseBustedMenu();
		planBMenu.SetActive (false);

		bottomBar.SetActive(false);
		upperBar.SetActive(false);
		upperBustedBar.SetActive(false);
		startMenu.SetActive(false);
	}

	public void OpenUnitsMenu() {
		CloseAllMenus();
		activeMenu = unitsMenu;
		activeMenu.SetActive(true);
		bottomBar.SetActive(true);
		upperBar.SetActive(true);

		automatePopup.SetActive(false);
	}

	public void OpenUtilityMenu() {
		CloseAllMenus();
		activeMenu = utilityMenu;
		activeMenu.SetActive(true);
		upperBar.SetActive(true);

		automatePopup.SetActive(false);
	}

	public void OpenResumeMenu() {
		CloseAllMenus();
		activeMenu = resumeMenu;
		activeMenu.SetActive(true);
		upperBar.SetActive(true);

		automatePopup.SetActive(false);
	}

	/// <summary>
	/// The automate menu shows no bars, and it leaves automatePopup as it is.
	/// </summary>
	public void OpenAutomateMenu() {
		CloseAllMenus();
		activeMenu = automateMenu;
		activeMenu.SetActive(true);
	}

	public void OpenBustedMenu() {
		CloseAllMenus();
		activeMenu = bustedMenu.gameObject;
		// Filled before it is shown, so costs and the bribe state are set before the first visible
		// frame.
		bustedMenu.OpenBustedMenu();
		activeMenu.SetActive(true);
		upperBustedBar.SetActive(true);

		automatePopup.SetActive(false);

		// Immediately update the money display
		C_UnitManager.unitManager.UpdateMoneyDisplays();
	}

	public void OpenPlanBMenu() {
		CloseAllMenus();
		activeMenu = planBMenu;
		activeMenu.SetActive(true);
		upperBustedBar.SetActive(true);

		automatePopup.SetActive(false);
	}

	public void OpenStartMenu() {
		CloseAllMenus();
		activeMenu = startMenu;
		startMenu.SetActive(true);

		upperBustedBar.SetActive(false);

		automatePopup.SetActive(false);
	}

	public override List<KeyCode> UsedKeyCodes() {
		List<KeyCode> used = new List<KeyCode>();
		used.Add(KeyCode.Menu);
		used.Add(KeyCode.Escape);
		return used;
	}

	/// <summary>
	/// Both keys count as handled even when the active menu has no response to them.
	/// </summary>
	protected override bool OnKeyInputDown(KeyCode key) {
		if (key == KeyCode.Menu) {
			if (activeMenu == unitsMenu) {
				OpenUtilityMenu();
			} else if (activeMenu == utilityMenu) {
				OpenUnitsMenu();
			}
			return true;
		}

		if (key == KeyCode.Escape) {
			// The busted, plan B and start menus ignore Escape, so the player cannot back out of
			// them this way.
			if (activeMenu == utilityMenu || activeMenu == automateMenu) {
				OpenUnitsMenu();
			}
			return true;
		}

		return false;
	}
}
