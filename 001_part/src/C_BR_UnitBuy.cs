/*
 * Buy button that buys one unit when no buy is in progress and cancels the current buy otherwise.
 */
using UnityEngine;
using Buttons2D;

public class C_BR_UnitBuy : Button2DResponse {
	public C_UnitDisplay unitDisplay;

	public override void OnLeftClickUp() {
		if (unitDisplay.unit.unitData.buyProgressTime <= 0 ) {
			unitDisplay.unit.BuyUnit(1);
		} else {
			unitDisplay.unit.CancelBuy();
		}
	}
}
