/*
 * Button response that starts the displayed unit's run.
 */
using UnityEngine;
using Buttons2D;

public class C_BR_UnitRun : Button2DResponse {
	public C_UnitDisplay unitDisplay;

	public override void OnLeftClickUp() {
		unitDisplay.unit.StartRun();
	}
}
