using UnityEngine;
using System.Collections.Generic;
using InputControl;

/// <summary>
/// Toggles the target object's active state when the Menu key is pressed and returns true; other
/// keys return false.
/// </summary>
public class C_MenuKeyToggle : InputController {
	public GameObject target;

	public override List<KeyCode> UsedKeyCodes() {
		List<KeyCode> used = new List<KeyCode>();
		used.Add(KeyCode.Menu);
		return used;
	}

	protected override bool OnKeyInputDown(KeyCode key) {
		if (key == KeyCode.Menu) {
			target.SetActive(!target.activeSelf);

			return true;
		}

		return false;
	}
}
