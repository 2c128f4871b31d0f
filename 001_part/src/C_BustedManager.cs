/*
 * Runs the "busted" mechanic. While money is above minMoney, a check timer counts down faster the
 * richer the player is. When it runs out, one random unit is searched for
 * searchTime*extraSearchPercentage seconds, and if that unit's buy progress is caught, the unit is
 * wiped and the player is busted. Being busted freezes the unit manager and opens the busted menu
 * until PlayerUnBusted is called. bustedData is saved and restored through DataInterface.
 */
using UnityEngine;
using System.Collections.Generic;
using DataPersist;

public class C_BustedManager : MonoBehaviour, DataInterface {
	[System.Serializable]
	public class BustedData {
		/// <summary>
		/// Seconds left until the next search starts; only counts down while money exceeds
		/// minMoney.
		/// </summary>
		public float checkTimer;
		/// <summary>
		/// Index into the unit manager's unitProxies; also read by C_BustedSearching.
		/// </summary>
		public int chosenUnitIndex;
		/// <summary>
		/// Above zero while a search runs; zero or below means idle.
		/// </summary>
		public float searchTimer;
		public bool busted;
		public bool bribed;
		public bool bribeSuccess;
	}

	public BustedData bustedData;
	public double minMoney;
	public float minCheckTime;
	public float maxCheckTime;
	public double exponentialDivider;
	public float searchTime;
	public float extraSearchPercentage;

	void Start() {
		BustedStart();
	}

	protected void BustedStart() {
		bustedData.checkTimer = Random.Range(minCheckTime, maxCheckTime);

		// If bustedData already has busted set, the busted menu is reopened and the game frozen
		// again.
		if (bustedData.busted) {
			PlayerBusted();
		}
	}

	void Update() {
		BustedUpdate();
	}

	protected void BustedUpdate() {
		// PlayerBusted sets frozen, so no timer or search advances while the player is busted.
		if (C_UnitManager.unitManager.frozen) return;

		if (bustedData.searchTimer <= 0) {
			BustedSearchTimerUpdate();
		} else {
			BustedSearchExecuteUpdate();
		}
	}

	/// <summary>
	/// Example with minMoney 1000, exponentialDivider 10, money 50000: 50 &gt; 1 gives count 1
	/// (money 5000), 5 &gt; 1 gives count 2 (money 500), 0.5 stops. The check timer then runs twice
	/// as fast.
	/// </summary>
	protected void BustedSearchTimerUpdate() {
		double money = C_UnitManager.unitManager.money.amount;
		if (money / minMoney > 1) {

			int dividerCount = 0;
			while (money / minMoney > 1) {
				++dividerCount;
				money /= exponentialDivider;
			}

			bustedData.checkTimer -= Time.deltaTime * dividerCount;
			if (bustedData.checkTimer <= 0) {
				bustedData.checkTimer = Random.Range(minCheckTime, maxCheckTime);
				StartBustingSearch();
			}
		}
	}

	/// <summary>
	/// An out-of-range chosenUnitIndex leaves the timer untouched, so the search neither advances
	/// nor ends.
	/// </summary>
	protected void BustedSearchExecuteUpdate() {
		if (bustedData.chosenUnitIndex >= 0 && bustedData.chosenUnitIndex < C_UnitManager.unitManager.unitProxies.Count) {
			bustedData.searchTimer -= Time.deltaTime;

			C_Unit unit = C_UnitManager.unitManager.unitProxies[bustedData.chosenUnitIndex];
			if (unit.unitData.buyProgressTime > 0) {
				// searchTimer starts at searchTime*extraSearchPercentage, so with an extra of 1.2
				// this starts at -0.2 and reaches 1 when the timer hits zero.
				float bustPercentage = 1 - bustedData.searchTimer / searchTime;
				float buyPercentage = unit.unitData.buyProgressTime / unit.buyTime;

				// The bust happens once the search fraction reaches the unit's fraction
				// buyProgressTime / buyTime. A unit with no buy in progress cannot be caught.
				if (bustPercentage >= buyPercentage) {
					unit.RemoveAllAmounts();
					unit.CancelBuy();
					unit.CancelRunTimer();
					unit.CancelAutoTimer();
					PlayerBusted();
					EndBustingSearch();
				}
			}

			if (bustedData.searchTimer <= 0) {
				EndBustingSearch();
			}
		}
	}

	protected void EndBustingSearch() {
		bustedData.searchTimer = 0;
		C_UnitManager.unitManager.unitProxies[bustedData.chosenUnitIndex].LeaveDanger();
	}

	protected void StartBustingSearch() {
		bustedData.chosenUnitIndex = Random.Range(0, C_UnitManager.unitManager.unitProxies.Count);
		bustedData.searchTimer = searchTime * extraSearchPercentage;
		C_UnitManager.unitManager.unitProxies[bustedData.chosenUnitIndex].EnterDanger();
	}

	public void PlayerBusted() {
		C_UnitManager.unitManager.frozen = true;
		bustedData.busted = true;
		C_MenuManager.menuManager.OpenBustedMenu();
	}

	public void PlayerUnBusted() {
		C_UnitManager.unitManager.frozen = false;
		bustedData.busted = false;
		bustedData.bribed = false;
	}

	#region DataInterface implementation
	/// <summary>
	/// Adds bustedData as one entry of the save list.
	/// </summary>
	public void AssembleData (List<object> data){
		data.Add(bustedData);
	}
	
	/// <summary>
	/// Data of any other type is ignored and the current bustedData stays.
	/// </summary>
	public void  ApplyData (object data){
		if (GameUtility.IsOfType(data, typeof(BustedData))) {
			bustedData = (BustedData)data;
		}
	}
	#endregion

}
