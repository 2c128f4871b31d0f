using UnityEngine;
using System.Collections.Generic;

public class C_Unit: AutoInstance, DataPersist.DataInterface
{
	[System.Serializable]
	public class UnitData
	{
		public int amount;//What amount of units are in possession
		public bool autoRun;
		public float autoRunTimer;
		public float totalAutoRunTimer;
		public int currentBuyAmount;
		public float buyProgressTime;
		public float runProgressTime;
		public float runTotalTime;
		public int runCount;
		public bool inDanger;//whether it is in danger or not
	}

	public UnitData unitData;

	public string unitName;
	public Sprite icon;
	public double initialCost;
	public int coefficientSkip;
	public float coefficient;//From n=0, what price will n increment to
	public float buyTime;
	public float initialRunTime;
	public double initialRevenue;
	public double revenueMultiplier;

	public int autoRunHours;
	public double autoRunRevenueMult;


	public BaseDelegate onBuyTimerStart;
	public BaseDelegate onBuyTimerUpdate;
	public BaseDelegate onBuyTimerEnd;
	public BaseDelegate onRunTimerStart;
	public BaseDelegate onRunTimerUpdate;
	public BaseDelegate onRunTimerEnd;
	public BaseDelegate onAutoRunTimerChange;
	public BaseDelegate onDangerChange;
	public BaseDelegate onRefreshAll;

	//Calculate functions
	public double currentCost
	{
		get
		{
			// Price grows by coefficient for each owned unit past coefficientSkip, plus each unit
			// already queued in this purchase. For example, with initialCost 10, coefficient 1.1,
			// skip 0, amount 2 and 1 queued, the price is 10*1.1^3 = 13.31.
			return initialCost * Mathf.Pow(coefficient,Mathf.Max(0, unitData.amount-coefficientSkip)+unitData.currentBuyAmount);
		}
	}

	public float currentRunTime
	{
		get
		{
			return initialRunTime;
		}
	}

	public double currentRevenue
	{
		get
		{
			return revenueMultiplier * initialRevenue * unitData.amount;
		}
	}

	public void BuyUnit(int amount)
	{
		// Only one purchase batch at a time; a new one is refused while the buy timer is still
		// running.
		if(unitData.buyProgressTime <= 0f)
		{
			if(!C_UnitManager.unitManager.frozen)
			{
				unitData.currentBuyAmount = 0;
				// Buys up to amount units one at a time, and each unit's price rises by one step.
				// If the money runs short it stops early, and it may buy zero units yet still
				// start the timer.
				for(int i = 0; i < amount; i++)
				{
					//Prevent buying if can't pay
					if(C_UnitManager.unitManager.money.AmountExceeds((ulong)currentCost))
					{
						C_UnitManager.unitManager.money.Decrease((ulong)currentCost);
						unitData.currentBuyAmount++;
					}
					else
					{
						break;
					}
				}
				C_UnitManager.unitManager.BoughtUnit(this);
				// Units are paid for now but only added to amount when the buy timer ends, in
				// UnitBuyTimerEnd.
				unitData.buyProgressTime = buyTime;
				if(onBuyTimerStart != null)
				{
					onBuyTimerStart();
				}
			}
		}
	}

	public void CancelBuy()
	{
		if(unitData.buyProgressTime > 0f)
		{
			unitData.buyProgressTime = 0f;
			// The money already spent on the queued units is not refunded here.
			unitData.currentBuyAmount = 0;
			if(onBuyTimerEnd != null)
			{
				onBuyTimerEnd();
			}
		}
	}

	public void CancelAutoTimer()
	{
		if(unitData.autoRunTimer > 0f)
		{
			unitData.autoRunTimer = 0f;
			AutoRunTimerChanged();
		}
	}

	public void CancelRunTimer()
	{
		if(unitData.runProgressTime > 0f)
		{
			unitData.runProgressTime = 0f;
			unitData.runTotalTime = currentRunTime;
			if(onRunTimerEnd != null)
			{
				onRunTimerEnd();
			}
		}
	}

	public void RefreshAll()
	{
		if(onRefreshAll != null)
		{
			onRefreshAll();
		}
	}

	public bool CanRun()
	{
		return unitData.runProgressTime <= 0f && unitData.amount > 0 && !C_UnitManager.unitManager.frozen;
	}

	//Run is the main function of units
	//after a certain cycle, the unit will get resources based on a multiple (revenue)
	public void StartRun()
	{
		if(CanRun())
		{
			unitData.runTotalTime = currentRunTime;
			unitData.runProgressTime = unitData.runTotalTime;
			if(onRunTimerStart != null)
			{
				onRunTimerStart();
			}
		}
	}

	void Update ()
	{
		UpdateUnit();
	}

	//Handles display and automation using unit run
	protected void UpdateUnit()
	{
		// While frozen the buy and run timers pause, but the auto-run timer below keeps counting
		// down.
		if(!C_UnitManager.unitManager.frozen)
		{
			if(unitData.buyProgressTime > 0f)
			{
				unitData.buyProgressTime-=Time.deltaTime;
				if(onBuyTimerUpdate != null)
				{
					onBuyTimerUpdate();
				}

				if(unitData.buyProgressTime <= 0f)
				{
					UnitBuyTimerEnd();
				}
			}

			if(unitData.runProgressTime > 0f)
			{
				unitData.runProgressTime-=Time.deltaTime;
				if(onRunTimerUpdate != null)
				{
					onRunTimerUpdate();
				}

				if(unitData.runProgressTime <= 0f)
				{
					UnitRunTimerEnd();
				}
			}
		}

		if(unitData.autoRunTimer > 0f)
		{
			unitData.autoRunTimer-=Time.deltaTime;
			if(unitData.autoRunTimer <= 0f)
			{
				AutoRunTimerChanged();
			}
		}
	}

	protected void UnitBuyTimerEnd()
	{
		unitData.amount += unitData.currentBuyAmount;
		unitData.currentBuyAmount = 0;
		if(onBuyTimerEnd != null)
		{
			onBuyTimerEnd();
		}
	}

	public void RemoveAllAmounts()
	{
		unitData.amount = 0;
		if(onBuyTimerEnd != null)
		{
			onBuyTimerEnd();
		}
	}

	protected void UnitRunTimerEnd()
	{
		C_UnitManager.unitManager.money.Increase(currentRevenue);
		unitData.runCount++;
		// Starts the next run before listeners hear that the run ended, so they already see the
		// new run in progress.
		if(unitData.autoRun || unitData.autoRunTimer > 0f)
		{
			StartRun();
		}

		if(onRunTimerEnd != null)
		{
			onRunTimerEnd();
		}
	}

	protected void AutoRunTimerChanged()
	{
		if(onAutoRunTimerChange != null)
		{
			onAutoRunTimerChange();
		}
	}

	public bool CanSetAutoRun()
	{
		return unitData.autoRunTimer <= 0f && unitData.amount > 0 && !C_UnitManager.unitManager.frozen;
	}

	//Automate the unit with autoRunTime
	//autoRunTime cannot be set within the current autoRunTimer
	//Also starts the current unit run
	public void SetAutoRunTimer(float autoRunTime)
	{
		if(CanSetAutoRun())
		{
			unitData.autoRunTimer = autoRunTime;
			unitData.totalAutoRunTimer = autoRunTime;
			AutoRunTimerChanged();
			StartRun();
		}
	}


	public void EnterDanger()
	{
		unitData.inDanger = true;
		if(onDangerChange != null)
		{
			onDangerChange();
		}
	}
	public void LeaveDanger()
	{
		unitData.inDanger = false;
		if(onDangerChange != null)
		{
			onDangerChange();
		}
	}

	//Use seconds to simulate the unit as if the game wasn't terminated
	//useful for offline progress calculations
	public void SimulateRun(int seconds)
	{
		// Offline simulation only applies to units that were running or automated.
		if(unitData.runProgressTime > 0f || unitData.autoRun || unitData.autoRunTimer > 0f)
		{
			float automatedTimeLeft = unitData.autoRun ? seconds : unitData.autoRunTimer;

			// The automated time left (all of it with autoRun) is capped to the seconds spent
			// away.
			if(seconds < automatedTimeLeft)
			{
				automatedTimeLeft = seconds;
			}

			if(unitData.runProgressTime > seconds)
			{
				unitData.runProgressTime-=seconds;
			}
			else
			{
				float before = unitData.runProgressTime;
				unitData.runProgressTime = 0f;

				C_UnitManager.unitManager.money.Increase(currentRevenue);
				unitData.runCount++;

				if(automatedTimeLeft > 0f)
				{
					automatedTimeLeft-=before;
					//Invokes unknown number of times based on remaining automatedTimeLeft
					if(automatedTimeLeft > 0f)
					{
						// Whole extra runs that fit in the automated time are paid at once. For
						// example, 25s left with a 10s run gives 2 runs, and the next run has 5s
						// left on it.
						int count = (int)(automatedTimeLeft/currentRunTime);
						C_UnitManager.unitManager.money.Increase(currentRevenue*((ulong)count));
						unitData.runCount+=count;
						automatedTimeLeft-=count*currentRunTime;
						unitData.runProgressTime = currentRunTime-automatedTimeLeft;
					}

					// Time away after automation ended can still finish a run that automation
					// started, but never more than that one.
					float remainingTime = unitData.autoRun ? 0f : Mathf.Max(0f, seconds - unitData.autoRunTimer);
					if(unitData.runProgressTime > 0f)
					{
						unitData.runProgressTime-=remainingTime;
					}
					if(unitData.runProgressTime < 0f)
					{
						C_UnitManager.unitManager.money.Increase(currentRevenue);
						unitData.runCount++;
					}

				}
				
				
			}

			// Clamped at zero so a long absence simply ends automation.
			unitData.autoRunTimer = Mathf.Max(0f,unitData.autoRunTimer - seconds);
		}
	}
	public void AssembleData(List<object> data)
	{
		data.Add(unitData);
	}
	
	public void ApplyData(object data)
	{
		if(GameUtility.IsOfType(data, typeof(UnitData)))
		{
			unitData = (UnitData)data;
		}
	}

}
