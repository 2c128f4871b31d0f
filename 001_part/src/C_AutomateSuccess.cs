/*
 * Popup confirming an automation: it shows the unit's icon and hour count, then redraws the unit's
 * remaining auto-run time every frame.
 */
using UnityEngine;

public class C_AutomateSuccess : MonoBehaviour {
	public SpriteRenderer iconRender;

	public C_TimerDisplay timer;
	public TextMesh timerText;

	protected C_Unit unit;

	/// <summary>
	/// The popup must be opened this way before Update runs, since Update reads unit.
	/// </summary>
	public void OpenAutomateSuccess(C_Unit unit) {
		gameObject.SetActive(true);
		this.unit = unit;
		iconRender.sprite = unit.icon;
		timerText.text = "the upcoming " + unit.autoRunHours + " hours!";
	}

	void Update() {
		timer.UpdateTime(unit.unitData.autoRunTimer);
	}
}
