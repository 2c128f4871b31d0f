/*
 * Runs a tutorial where at most one overlay object is shown at a time, moving between steps on
 * unit timer and purchase events. Step 0 opens step 1 when unit 0 finishes a run with enough money
 * to buy it. Each of steps 1 and 2 closes when the matching unit's buy ends, and a closed step
 * lets the next event open the following step. Step 3 is placed at the bought unit's display. The
 * step index and open flag are saved and restored through the data persistence interface.
 */
using UnityEngine;
using System.Collections.Generic;

public class C_Tutorial: MonoBehaviour, DataPersist.DataInterface
{
	[System.Serializable]
	public class TutorialData
	{
		public bool open;
		public int index;
	}

	public List<GameObject> tutorialObjects;
	public TutorialData tutData;
	public C_UnitList unitList;
	public Vector3 displayOffset;


	void Start ()
	{
		if(tutData.open)
		{
			InitStep(tutData.index);
		}

		// Only unit 0's run end can advance steps 0 and 1, while the buy ends of units 0 and 1
		// close steps 1 and 2.
		C_UnitManager.unitManager.unitProxies[0].onRunTimerEnd+= RunEnd;
		C_UnitManager.unitManager.unitProxies[0].onBuyTimerEnd += BuyEnd;
		C_UnitManager.unitManager.unitProxies[1].onBuyTimerEnd += BuyEndSecond;

		C_UnitManager.unitManager.onUnitBought += UnitBought;

		// A step 3 loaded open still waits for the end of the buy that opened it.
		for(int i = 0; i < C_UnitManager.unitManager.unitProxies.Count; i++)
		{
			if(tutData.open && tutData.index == 3 && C_UnitManager.unitManager.unitProxies[i].unitData.buyProgressTime > 0f)
			{
				C_UnitManager.unitManager.unitProxies[i].onBuyTimerEnd += BuyEndThird;
			}
		}
	}

	protected void InitStep(int index)
	{
		tutData.index = index;

		for (int i = 0; i < tutorialObjects.Count; i++)
		{
			// Shows only the object at index; an index past the list hides every object but still
			// marks the step open.
			tutorialObjects[i].SetActive(i==index);
		}

		tutData.open = true;
	}

	protected void HideAll()
	{
		for (int i = 0; i < tutorialObjects.Count; i++)
		{
			tutorialObjects[i].SetActive(false);
		}

		tutData.open = false;
	}

	protected void RunEnd()
	{
		if(tutData.index == 0 && tutData.open)
		{
			if(C_UnitManager.unitManager.money.amount >= C_UnitManager.unitManager.unitProxies[0].currentCost)
			{
				InitStep(1);
			}
		}

		// Step 2 waits for step 1 to be closed, which happens in BuyEnd when unit 0's buy
		// finishes.
		if(tutData.index == 1 && ! tutData.open)
		{
			if(C_UnitManager.unitManager.money.amount >= C_UnitManager.unitManager.unitProxies[1].currentCost)
			{
				InitStep(2);
			}
		}
	}

	protected void BuyEnd()
	{
		if(tutData.index == 1 && tutData.open)
		{
			HideAll();
		}
	}

	protected void BuyEndSecond()
	{
		if(tutData.index == 2 && tutData.open)
		{
			HideAll();
		}
	}

	protected void UnitBought(int i)
	{
		C_Unit unit = C_UnitManager.unitManager.unitProxies[i];

		// The unit manager raises onUnitBought from BuyUnit before the buy timer starts, so a step
		// 3 opened here sees that timer's end.
		if(tutData.index == 2 && ! tutData.open)
		{
			if(C_UnitManager.unitManager.money.amount >= C_UnitManager.unitManager.bustedManager.minMoney)
			{
				InitStep(3);
				// unitDisplays is built in the same order as unitProxies, so index i finds the
				// display of the bought unit.
				tutorialObjects[3].transform.position = unitList.unitDisplays[i].transform.position + displayOffset;
				unit.onBuyTimerEnd+=BuyEndThird;
			}
		}
	}

	protected void BuyEndThird()
	{
		if(tutData.index == 3 && tutData.open)
		{
			HideAll();
		}
	}


	public void AssembleData(List<object> data)
	{
		data.Add(tutData);
	}

	public void ApplyData(object data)
	{
		if(GameUtility.IsOfType(data, typeof(TutorialData)))
		{
			// Replaces the whole object, and Start reads the open flag and index from whatever
			// object is held at that point.
			tutData = (TutorialData)data;
		}
	}
}
