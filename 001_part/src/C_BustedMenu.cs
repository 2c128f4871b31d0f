/*
 * Busted screen offering ways out. Options 0–2 pay 40, 50 or 60 percent of current money for a
 * bribe with a 30, 50 or 70 percent chance, decided at once and saved. The result is revealed
 * after a bribeTime countdown. Option 3 leaves without paying, and option 4 opens a plan B menu.
 * There, option 5 pays 60 percent and option 6 pays 40 percent after a fullscreen ad. Leaving
 * unbusts the player through C_BustedManager and opens the units menu.
 */
using UnityEngine;
using System.Collections.Generic;
using DataLinks;

public class C_BustedMenu : MonoBehaviour {
	protected C_BustedManager bustedManager;

	public GameObject darkenOptions;
	public GameObject bustedBegin;
	public GameObject bribeAwait;
	public GameObject bribeSuccess;
	public GameObject bribeFail;

	/// <summary>
	/// Expected to hold at least three displays, one per bribe cost.
	/// </summary>
	public List<C_MoneyDisplay> optionCostDisplays;
	protected List<double> optionCosts;

	/// <summary>
	/// Local guard so only one bribe can be bought per opening; the saved flag lives in bustedData.
	/// </summary>
	protected bool bribed;

	public float bribeTime;
	protected float bribeTimer;
	public C_ProgressBar bribeProgress;

	public C_MoneyDisplay planBFullCostDisplay;
	public C_MoneyDisplay planBAdCostDisplay;

	protected double fullBribeCost;
	protected double adBribeCost;

	/// <summary>
	/// Set while an ad is pending so plan B cannot be triggered twice.
	/// </summary>
	protected bool showingAd;
	protected double useCost;

	/// <summary>
	/// Hides all four state panels and then shows go, so exactly one is visible.
	/// </summary>
	protected void ShowBustedDisplay(GameObject go) {
		bustedBegin.SetActive(false);
		bribeAwait.SetActive(false);
		bribeSuccess.SetActive(false);
		bribeFail.SetActive(false);
		go.SetActive(true);
	}

	/// <summary>
	/// Below about a hundredth of double.MaxValue it multiplies first. Above that, it divides by
	/// 100 first so the product cannot overflow to infinity.
	/// </summary>
	protected double GetMoneyPercentage(double percentage) {
		double money = C_UnitManager.unitManager.money.amount;
		if (money < 1.7976931348623156E+306) {
			money = money * percentage / 100;
		} else {
			money = (money / 100) * percentage;
		}
		return money;
	}

	public void OpenBustedMenu() {
		bustedManager = C_UnitManager.unitManager.bustedManager;
		gameObject.SetActive(true);

		optionCosts = new List<double>();

		double money = C_UnitManager.unitManager.money.amount;

		// Costs are fixed when the menu opens, so later money changes do not alter them.
		optionCosts.Add(money * 0.40);
		optionCosts.Add(money * 0.50);
		optionCosts.Add(money * 0.60);

		for (int i = 0; i < optionCosts.Count; ++i) {
			optionCostDisplays[i].UpdateDisplay(optionCosts[i]);
		}

		bribed = false;
		ShowBustedDisplay(bustedBegin);
		darkenOptions.SetActive(false);
		bribeProgress.gameObject.SetActive(false);

		// When the saved data shows a bribe was already paid, the result is shown at once without
		// the countdown.
		if (bustedManager.bustedData.bribed) {
			BribeComplete();
			bribed = true;
			darkenOptions.SetActive(true);
		}
	}

	public void ChooseOption(int option) {
		switch(option) {
		case 0:
			SelectBribe(option);
			break;
		case 1:
			SelectBribe(option);
			break;
		case 2:
			SelectBribe(option);
			break;
		case 3:
			Close(true);
			break;
		case 4:
			OpenPlanB();
			break;
		case 5:
			BribeFBIFull();
			break;
		case 6:
			BribeFBIAd();
			break;
		}
	}

	public void SelectBribe(int option) {
		if (!bribed) {
			bribed = true;

			// Money is taken before the outcome is known, so a failed bribe still costs the full
			// amount.
			C_UnitManager.unitManager.money.Decrease(optionCosts[option]);

			float successRate = 0;
			switch(option) {
			case 0:
				successRate = 0.3f;
				break;
			case 1:
				successRate = 0.5f;
				break;
			case 2:
				successRate = 0.7f;
				break;
			}
			
			// Saving straight after the roll keeps the result fixed if the game is reopened
			// mid-countdown.
			bustedManager.bustedData.bribeSuccess = Random.Range(0f, 1f) <= successRate;
			bustedManager.bustedData.bribed = true;
			C_UnitManager.unitManager.Save();

			ShowBustedDisplay(bribeAwait);

			bribeTimer = bribeTime;
			bribeProgress.gameObject.SetActive(true);
			darkenOptions.SetActive(true);
		}
	}

	void Update() {
		BribeUpdate();
	}

	protected void BribeUpdate() {
		if (bribeTimer > 0) {
			bribeTimer -= Time.deltaTime;

			if (bribeTimer <= 0) {
				BribeComplete();
				bribeTimer = 0;
			}

			// Goes from 0 to 1 as the timer runs out; the timer is set to 0 first, so the final
			// frame draws a full bar.
			bribeProgress.UpdateProgressBar(1-bribeTimer/bribeTime);
		}
	}

	protected void BribeComplete() {
		bribeProgress.gameObject.SetActive(false);

		if (bustedManager.bustedData.bribeSuccess) {
			BribeSuccess();
		} else {
			BribeFailed();
		}
	}

	protected void BribeSuccess() {
		ShowBustedDisplay(bribeSuccess);
	}

	protected void BribeFailed() {
		ShowBustedDisplay(bribeFail);
	}

	protected void OpenPlanB() {
		double money = C_UnitManager.unitManager.money.amount;

		C_MenuManager.menuManager.OpenPlanBMenu();

		// Plan B prices use current money, which may already be lower after a paid bribe.
		fullBribeCost = money * 0.60;
		adBribeCost = money * 0.40;

		planBFullCostDisplay.UpdateDisplay(fullBribeCost);
		planBAdCostDisplay.UpdateDisplay(adBribeCost);
	}

	protected void BribeFBIFull() {
		if (!showingAd) {
			useCost = fullBribeCost;
			Close();
		}
	}

	protected void BribeFBIAd() {
		if (!showingAd) {
			useCost = adBribeCost;
			showingAd = true;
			// Close runs only when the ad finishes, and it charges adBribeCost; FailAd just
			// re-enables the choice.
			DataLink.ads.ShowFullscreen(Close, FailAd, 2);
		}
	}

	protected void FailAd() {
		showingAd = false;
	}

	protected void Close() {
		Close(false);
	}

	/// <summary>
	/// Does nothing unless the player is busted. OpenUnitsMenu closes this menu through
	/// CloseBustedMenu before PlayerUnBusted clears the frozen, busted and bribed flags.
	/// </summary>
	protected void Close(bool free) {
		if (bustedManager.bustedData.busted) {
			showingAd = false;

			if (!free) {
				C_UnitManager.unitManager.money.Decrease(useCost);
			}

			C_MenuManager.menuManager.OpenUnitsMenu();
			bustedManager.PlayerUnBusted();
		}
	}

	public void CloseBustedMenu() {
		if (gameObject.activeSelf) {
			showingAd = false;
			bribed = false;

			gameObject.SetActive(false);
		}
	}
}
