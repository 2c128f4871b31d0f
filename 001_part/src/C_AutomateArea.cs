/*
 * Drives one unit's row in the automate menu: it shows the unit's icon, unlocks the automate
 * button when the unit allows auto-running, and shows one of three panels for "not owned", "owned"
 * or "auto-running". The unit's timer, buy-end and refresh-all events all re-run the panel choice.
 * While auto-running, the countdown is redrawn every frame. The popup reference is assigned by the
 * list that creates this row.
 */
using UnityEngine;
using Buttons2D;

/// <summary>
/// Needs unit set before Start, because Start reads it and subscribes to its events.
/// </summary>
public class C_AutomateArea : MonoBehaviour {
	public C_Unit unit;
	public SpriteRenderer icon;
	public Button2D automateButton;

	public GameObject notOwned;
	public GameObject owned;
	public GameObject autoRunning;

	/// <summary>
	/// Hidden from the Inspector because the creating list assigns it.
	/// </summary>
	[HideInInspector]
	public C_AutomateSuccess automatedPopup;

	public C_TimerDisplay autoRunTimer;

	public TextMesh automateText;

	void Start() {
		InitAutomateArea();
	}

	protected void InitAutomateArea() {
		icon.sprite = unit.icon;

		unit.onAutoRunTimerChange += AutoRunChanged;
		unit.onBuyTimerEnd += AutoRunChanged;
		unit.onRefreshAll += AutoRunChanged;
		// Called once directly so the panels are right before any unit event fires.
		AutoRunChanged();

		automateText.text = "Automate timer for " + unit.autoRunHours + " hours";
	}

	/// <summary>
	/// Clears all three panels, then enables one of them: none owned gives notOwned, owned with a
	/// positive autoRunTimer gives autoRunning, otherwise owned.
	/// </summary>
	protected void AutoRunChanged() {
		automateButton.locked = !unit.CanSetAutoRun();

		notOwned.SetActive(false);
		owned.SetActive(false);
		autoRunning.SetActive(false);

		if (unit.unitData.amount > 0) {
			if (unit.unitData.autoRunTimer > 0) {
				autoRunning.SetActive(true);
			} else {
				owned.SetActive(true);
			}
		} else {
			notOwned.SetActive(true);
		}
	}

	public void ShowAutomatedPopup() {
		automatedPopup.OpenAutomateSuccess(unit);
	}

	/// <summary>
	/// activeSelf of autoRunning stands for "timer running", so no separate check of the timer is
	/// needed.
	/// </summary>
	void Update() {
		if (autoRunning.activeSelf) {
			autoRunTimer.UpdateTime(unit.unitData.autoRunTimer);
		}
	}
}
