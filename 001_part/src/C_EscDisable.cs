using UnityEngine;
using System.Collections.Generic;
using InputControl;

/// <summary>
/// Hides its own GameObject when Escape is pressed and returns true; it returns false for any other
/// key.
/// </summary>
public class C_EscDisable : InputController {
	public override List<KeyCode> UsedKeyCodes() {
		List<KeyCode> used = new List<KeyCode>();
		used.Add(KeyCode.Escape);
		return used;
	}

	protected override bool OnKeyInputDown(KeyCode key) {
		if (key == KeyCode.Escape) {
			gameObject.SetActive(false);
			return true;
		}

		return false;
	}
}
