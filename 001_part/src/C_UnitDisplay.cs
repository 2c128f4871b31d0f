/*
 * Keeps one unit's panel in step with that unit's state. On Start it resolves the unit instance
 * and subscribes to the unit's timer, danger and refresh callbacks and to the manager's money
 * change. On each event it redraws buttons, bars and texts from unitData. The not-bought panel
 * with its first-buy button is shown until the unit has an amount or a buy in progress. Update
 * only refreshes the auto-run fill while that fill is visible.
 */
using UnityEngine;
using Buttons2D;

public class C_UnitDisplay: MonoBehaviour
{
	public C_Unit unit;

	[Header("Main Objects")]
	public GameObject notBoughtObject;
	public GameObject boughtObject;

	[Header("Not Bought Buying")]
	public TextMesh nameText;
	public C_MoneyDisplay firstBuyDisplay;
	public Button2D firstBuyButton;
	public GameObject firstBuyInactive;
	public GameObject firstBuyActive;

	[Header("Bought Buying")]
	public C_MoneyDisplay buyDisplay;
	public Button2D buyButton;
	public C_ProgressBar buyProgress;
	public SpriteRenderer buyBarRender;
	public Sprite lockedBuyBar;
	public Sprite openBuyBar;


	[Header("Icon")]
	public SpriteRenderer unitIcon;
	public TextMesh amountText;

	[Header("Running")]
	public Button2D runButtonIcon;
	public Button2D runButtonBar;
	public C_MoneyDisplay revenueDisplay;
	public C_ProgressBar runProgress;
	public C_TimerDisplay runTimer;

	[Header("AutoRun")]
	public GameObject autoRunDisplay;
	public C_CircleDisplay autoRunLeft;



	void Start ()
	{
		StartUnitDisplay();
	}

	protected void StartUnitDisplay()
	{
		// The unit assigned by the list is resolved through AutoInstance, and every later read and
		// subscription uses the result.
		unit = (C_Unit)AutoInstance.GetInstance(unit);
		UpdateMainObjects();
		nameText.text = "BRIBE "+unit.unitName;
		unitIcon.sprite = unit.icon;
		if(notBoughtObject.activeSelf)
		{
			firstBuyDisplay.UpdateDisplay(unit.currentCost);
		}

		C_UnitManager.unitManager.onMoneyChange+= OnMoneyChange;
		unit.onAutoRunTimerChange += AutoRunChanged;
		unit.onBuyTimerStart += BuyTimerStart;
		unit.onBuyTimerUpdate += BuyTimerUpdate;
		unit.onBuyTimerEnd += BuyTimerEnd;
		unit.onRunTimerStart += RunTimerStart;
		unit.onRunTimerUpdate += RunTimerUpdate;
		unit.onRunTimerEnd += RunTimerEnd;
		unit.onDangerChange += DangerChanged;

		unit.onRefreshAll += RefreshAll;

		RefreshAll();
	}

	protected void RefreshAll()
	{
		UpdateMainObjects();
		AutoRunChanged();
		UpdateRunButtons();
		UpdateBuyButtons();
		UpdateAmountText();
		InitProgressVisuals();
	}

	protected void UpdateMainObjects()
	{
		// A buy still in progress counts as unlocked, so the bought panel appears as soon as the
		// first purchase starts, not when its timer ends.
		bool unlocked = unit.unitData.amount > 0 || unit.unitData.buyProgressTime > 0f;
		notBoughtObject.SetActive(!unlocked);
		boughtObject.SetActive(unlocked);

		UpdateBuyButtons();
		RunTimerUpdate();
	}

	protected void InitProgressVisuals()
	{
		float buyPercent = 0f;
		if(unit.unitData.buyProgressTime > 0f)
		{
			// Elapsed fraction: with buyTime 4 and 1 second left, the bar shows 1 - 1/4 = 0.75.
			buyPercent = 1f-unit.unitData.buyProgressTime/unit.buyTime;
		}
		buyProgress.UpdateProgressBar(buyPercent);

		float runPercent = 0f;
		if(unit.unitData.runProgressTime > 0f)
		{
			runPercent = 1f-unit.unitData.runProgressTime/unit.unitData.runTotalTime;
		}
		runProgress.UpdateProgressBar(runPercent);

		if(unit.unitData.runProgressTime > 0f)
		{
			runTimer.UpdateTime(Mathf.Max(0f, unit.unitData.runProgressTime));
		}
		else
		{
			// An idle run shows the full run time rounded up, so 2.3 seconds displays as 3.
			runTimer.UpdateTime(Mathf.Max(0f, Mathf.Ceil(unit.currentRunTime)));
		}

		buyDisplay.UpdateDisplay(unit.currentCost);
	}

	protected void AutoRunChanged()
	{
		autoRunDisplay.SetActive((unit.unitData.autoRunTimer > 0f));
		// Remaining fraction of the auto-run: 30 seconds left of 120 gives a fill of 0.25.
		autoRunLeft.fillPercentage = unit.unitData.autoRunTimer/unit.unitData.totalAutoRunTimer;
	}

	protected void OnMoneyChange()
	{
		UpdateBuyButtons();
	}

	protected void BuyTimerStart()
	{
		UpdateMainObjects();
	}

	protected void BuyTimerUpdate()
	{
		buyProgress.UpdateProgressBar(1f-unit.unitData.buyProgressTime/unit.buyTime);
	}

	protected void BuyTimerEnd()
	{
		UpdateBuyButtons();
		UpdateAmountText();
		buyProgress.UpdateProgressBar(0f);
		UpdateMainObjects();
		UpdateRunButtons();
		if(unit.unitData.runProgressTime <= 0f)
		{
			// With no run going, the timer shows the full run time, because the new amount may
			// have made the unit runnable.
			runTimer.UpdateTime(Mathf.Ceil(unit.currentRunTime));
		}

	}

	protected void RunTimerStart()
	{
		UpdateRunButtons();
	}

	protected void RunTimerUpdate()
	{
		// Both checks keep the bar still between runs and keep the division off a zero total.
		if(unit.unitData.runTotalTime > 0f && unit.unitData.runProgressTime > 0f)
		{
			runProgress.UpdateProgressBar(1f-unit.unitData.runProgressTime/unit.unitData.runTotalTime);
		}
		runTimer.UpdateTime(Mathf.Max(0f, unit.unitData.runProgressTime));
	}

	protected void RunTimerEnd()
	{
		UpdateRunButtons();
		runProgress.UpdateProgressBar(0f);
		// After a run the timer is reset to that run's total, rounded up.
		runTimer.UpdateTime(Mathf.Ceil(unit.unitData.runTotalTime));
	}

	protected void DangerChanged()
	{
		UpdateBuyButtons();
	}

	protected void UpdateBuyButtons()
	{
		buyDisplay.UpdateDisplay(unit.currentCost);
		firstBuyDisplay.UpdateDisplay(unit.currentCost);

		// Outside a buy, the buttons lock whenever money is below the current cost.
		bool fail = C_UnitManager.unitManager.money.amount < unit.currentCost;

		if(unit.unitData.buyProgressTime > 0f)
		{
			// During a buy, money no longer matters and the buttons stay locked unless the unit is
			// in danger.
			fail = !unit.unitData.inDanger;
		}

		// The active and inactive first-buy visuals switch only while the unit owns none.
		if(unit.unitData.amount == 0)
		{
			firstBuyActive.SetActive(!fail);
			firstBuyInactive.SetActive(fail);
		}

		firstBuyButton.locked = fail;

		buyButton.locked = fail;

		// The locked bar sprite needs a failed check with no buy running, so a running buy keeps
		// the open bar even while its button is locked.
		if(fail && unit.unitData.buyProgressTime <= 0f)
		{
			buyBarRender.sprite = lockedBuyBar;
		}
		else
		{
			buyBarRender.sprite = openBuyBar;
		}
	}

	protected void UpdateAmountText()
	{
		amountText.text = unit.unitData.amount+string.Empty;
		revenueDisplay.UpdateDisplay(unit.currentRevenue);
	}

	protected void UpdateRunButtons()
	{
		bool fail = !unit.CanRun();
		runButtonIcon.locked = fail;
		runButtonBar.locked = fail;
	}

	void Update ()
	{
		DisplayUpdate();
	}

	protected void DisplayUpdate()
	{
		// The display is active only while autoRunTimer is above zero, as set in AutoRunChanged.
		if(autoRunDisplay.activeSelf)
		{
			autoRunLeft.fillPercentage = unit.unitData.autoRunTimer/unit.unitData.totalAutoRunTimer;
		}
	}

}
