/*
 * Checks buying, running, automating and the police search with its bust on the main scene, with
 * asserts on unit data and on what the show command prints. Busted, Unit and Display read the
 * busted manager's data, the unit proxies and the unit list's displays. StartSearch ends the check
 * timer within one frame and returns the business under search. BustWhileBuying uses that index to
 * buy the searched business during a search, which the busted tests depend on.
 */
using UnityEngine;
using Xunit;

public class GameUnitTests : EngineTest
{
	static C_BustedManager.BustedData Busted
	{
		get { return Manager.bustedManager.bustedData; }
	}

	static C_Unit Unit(int index)
	{
		return Manager.unitProxies[index];
	}

	static C_UnitDisplay Display(int index)
	{
		return UnityEngine.Object.FindObjectOfType<C_UnitList>().unitDisplays[index];
	}

	// Owns a cop, with the automate menu open.
	static void OwnCopAndOpenAutomateMenu()
	{
		Play();
		Click("NotBought/BuyButton");
		Wait(2f);
		Click("AutomateMenuButton");
		Wait(0.3f);
	}

	// Lets the check timer run out now; returns the index of the business searched.
	static int StartSearch()
	{
		// 0.01 seconds is shorter than one frame, so the next step starts the search.
		Busted.checkTimer = 0.01f;
		Wait(frame);
		Assert.True(Busted.searchTimer > 0f);
		Assert.True(Unit(Busted.chosenUnitIndex).unitData.inDanger);
		return Busted.chosenUnitIndex;
	}

	[Fact]
	public void G2_BuyButtonPaysAndAddsTheBusinessAfterItsTimer()
	{
		Play();
		Assert.Contains("BRIBE COP\n", Show());
		Assert.Contains("NotBought/BuyButton/Price: $ 5.-", Show());
		Click("NotBought/BuyButton");
		Assert.Equal(0, Manager.money.amount);
		Wait(1f);
		Assert.Equal(0, Unit(0).unitData.amount);
		// At the halfway point of the 2-second buy the bar's x scale is between 2 and 3.
		Assert.InRange(Display(0).buyProgress.progressBar.localScale.x, 2f, 3f);
		Assert.Contains("Bought/BuyButton (locked)", Show());
		Wait(1f);
		Assert.Equal(1, Unit(0).unitData.amount);
		Assert.Contains("Bought/IconButton/Amount: 1", Show());
		Assert.Contains("Bought/BuyButton/Price: $ 5.35", Show());
	}

	[Fact]
	public void G2_PriceRisesByCoefficientAndTooLittleMoneyLocks()
	{
		Play(2000);
		// Purchases of 500, 535 and 572 cents, each about 7 percent over the last, leave these
		// amounts from 2000.
		double[] left = { 1500, 965, 393 };
		for (int i = 0; i < left.Length; i++)
		{
			Click("BuyButton");
			Assert.Equal(left[i], Manager.money.amount);
			Wait(2f);
		}
		Assert.Equal(3, Unit(0).unitData.amount);
		Assert.True(Display(0).buyButton.locked);
		Click("Bought/BuyButton");
		Assert.Equal(393, Manager.money.amount);
		// With only 393 cents, the locked button starts no buy.
		Assert.True(Unit(0).unitData.buyProgressTime <= 0f);

		Assert.True(Display(1).firstBuyButton.locked);
		Click("NotBought/BuyButton");
		Assert.Equal(393, Manager.money.amount);
		Manager.money.amount = 6000;
		Wait(frame);
		Assert.False(Display(1).firstBuyButton.locked);
		// 6000 cents unlocks the second business's first buy but not the third's.
		Assert.True(Display(2).firstBuyButton.locked);
	}

	[Fact]
	public void G3_RunPaysRevenue()
	{
		Play();
		Click("NotBought/BuyButton");
		Wait(2f);
		Click("RunButton");
		Assert.Contains("RunButton (locked)", Show());
		Wait(1f);
		Assert.Equal(100, Manager.money.amount);
		string shown = Show();
		Assert.Contains("UpperBar/Money: $ 1.-", shown);
		Assert.Contains("RunButton/Timer: 00:00:01", shown);
		Assert.DoesNotContain("RunButton (locked)", shown);
	}

	[Fact]
	public void G3_MoneyTextShowsCentsThousandsAndLargeSumsWithAWord()
	{
		Play(0);
		double[] amounts = { 105, 123456, 99999999, 123456789, 100000000000 };
		string[] texts = { "$ 1.05", "$ 1,234.56", "$ 999,999.99", "$ 1.23 million", "$ 1.- billion" };
		for (int i = 0; i < amounts.Length; i++)
		{
			Manager.money.amount = amounts[i];
			Wait(frame);
			// 105 cents reads $ 1.05, and 10^11 cents reads $ 1.- billion; carriage returns are
			// stripped before matching.
			Assert.Contains("UpperBar/Money: " + texts[i] + "\n", Show().Replace("\r", string.Empty));
		}
	}

	[Fact]
	public void G4_AutomateRunsRepeatBySelf()
	{
		OwnCopAndOpenAutomateMenu();
		Click("AutomateButton");
		Assert.Contains("Show", AdNetwork.calls);
		string shown = Show();
		Assert.Contains("menu: AutomatePopup", shown);
		Assert.Contains("AutomatePopup/Text: the upcoming 4 hours!", shown);
		Assert.Contains("AutomateArea(Clone)/Running: Automated", shown);
		Wait(4.5f);
		// One run per second at 100 cents gives 400 to 500 within 4.5 seconds.
		Assert.InRange(Manager.money.amount, 400, 500);
		shown = Show();
		Assert.Contains("AutomatePopup/Timer: 03:59:55", shown);
		Assert.Contains("AutomateArea(Clone)/Running/Timer: 03:59:55", shown);
		Click("AutomateMenu/BackButton");
		Wait(frame);
		Assert.InRange(Display(0).autoRunLeft.fillPercentage, 0.99f, 0.9999f);
		Assert.Contains("Bought/AutoRun/Label: AUTO", Show());
	}

	[Fact]
	public void G4_FailedAdLockedButtonAndEndedAutomationChangeNothing()
	{
		OwnCopAndOpenAutomateMenu();
		AdNetwork.fill = false;
		Click("AutomateButton");
		Assert.Equal(0f, Unit(0).unitData.autoRunTimer);
		Assert.DoesNotContain("menu: AutomatePopup", Show());
		int shows = AdNetwork.calls.Count;
		// The second automate button is locked, so it asks for no ad.
		Click("AutomateButton", 2);
		Assert.Equal(shows, AdNetwork.calls.Count);

		AdNetwork.fill = true;
		Click("AutomateButton");
		Assert.Equal(4 * 3600f, Unit(0).unitData.autoRunTimer, 0.5f);
		Click("AutomateButton");
		// An automated business asks for no second ad, so only one more show is counted.
		Assert.Equal(shows + 1, AdNetwork.calls.Count);

		Unit(0).unitData.autoRunTimer = 1f;
		// Automation ends about 1 second into the 3-second wait; after that the run count stops
		// growing.
		Wait(3f);
		Assert.Contains("AutomateArea(Clone)/Owned: Owned: ready to automate", Show());
		int runs = Unit(0).unitData.runCount;
		Wait(3f);
		Assert.Equal(runs, Unit(0).unitData.runCount);
	}

	// Owns one of every business, then lets a search catch a new buy of the searched one.
	static int BustWhileBuying()
	{
		Play(10000000);
		for (int i = 1; i <= 4; i++)
		{
			Click("BuyButton", i);
		}
		// 20 seconds is long enough for all four first buys to finish.
		Wait(20f);
		int searched = StartSearch();
		// The search goes on past these 10 seconds, so the run and buy that follow happen while it
		// is still active.
		Wait(10f);
		Click("RunButton", searched + 1);
		Click("BuyButton", searched + 1);
		Wait(2f);
		return searched;
	}

	[Fact]
	public void G5_SearchCatchesABuyAndBustsThePlayer()
	{
		int searched = BustWhileBuying();
		Assert.True(Manager.frozen);
		Assert.True(Busted.busted);
		C_Unit.UnitData caught = Unit(searched).unitData;
		Assert.Equal(0, caught.amount);
		Assert.Equal(0f, caught.buyProgressTime);
		Assert.Equal(0f, caught.runProgressTime);
		// There are 4 businesses, so the next index wraps with % 4; that business keeps its single
		// unit.
		Assert.Equal(1, Unit((searched + 1) % 4).unitData.amount);
		Assert.Contains("menu: BustedMenu", Show());
	}

	[Fact]
	public void G1_BustedSaveReopensBustedMenu()
	{
		BustWhileBuying();
		Restart();
		string shown = Show();
		Assert.Contains("menu: BustedMenu", shown);
		Assert.DoesNotContain("menu: ResumeMenu", shown);
		Assert.True(Manager.frozen);

		// Resuming from a pause leaves the busted menu open.
		Engine.Pause(true);
		Engine.Pause(false);
		Wait(0.3f);
		Assert.Contains("menu: BustedMenu", Show());
	}

	[Fact]
	public void G5_SearchesOnlyAboveMinMoneyAndSoonerWhenRicher()
	{
		Play(100000);
		Busted.checkTimer = 50f;
		Wait(1f);
		// At 100000 cents, the minimum, the check timer does not count down.
		Assert.Equal(50f, Busted.checkTimer);
		Manager.money.amount = 100001;
		Wait(1f);
		Assert.Equal(49f, Busted.checkTimer, 0.01f);
		Manager.money.amount = 100000000;
		Wait(1f);
		// At 100000000 cents the timer drops 3 seconds in 1, against 1 second just above the
		// minimum.
		Assert.Equal(46f, Busted.checkTimer, 0.01f);
		Assert.Equal(0f, Busted.searchTimer);
	}

	[Fact]
	public void G5_SearchSweepsAndEndsWithoutCatchingACancelledBuy()
	{
		Play(10000000);
		int searched = StartSearch();
		Wait(1f);
		Vector3 glass = UnityEngine.Object.FindObjectOfType<C_BustedSearching>().lookingGlass.transform.position;
		// The looking glass sweeps along the searched business's buy bar at that bar's height.
		Assert.Equal(Display(searched).buyProgress.progressBar.position.y, glass.y, 0.01f);
		Assert.True(glass.x > 0f);

		Click("BuyButton", searched + 1);
		Assert.True(Unit(searched).unitData.buyProgressTime > 0f);
		Click("BuyButton", searched + 1);
		// A second click on the buy button cancels the buy and resets buyProgressTime to 0, so the
		// search finds nothing.
		Assert.Equal(0f, Unit(searched).unitData.buyProgressTime);
		Wait(2f);
		Assert.Equal(0, Unit(searched).unitData.amount);

		Wait(10f);
		Assert.Equal(0f, Busted.searchTimer);
		Assert.False(Unit(searched).unitData.inDanger);
		Assert.False(Manager.frozen);
		Assert.Contains("menu: UnitsMenu", Show());
		Wait(2f);
		// After the search ends, the looking glass moves off to the left.
		Assert.True(UnityEngine.Object.FindObjectOfType<C_BustedSearching>().lookingGlass.transform.position.x < -3.5f);
	}
}
