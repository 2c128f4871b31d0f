/*
 * Plays the main scene through its busted, plan B, utility, automate, help, credits and tutorial
 * screens and checks what the host's show command prints. Bust sets the money and reports the
 * player busted. Bribe seeds Random just before a bribe click, so the bribe's single roll is
 * known, and then waits out the 3-second bribe delay. Restart saves and quits, then starts again
 * from the same folder, which lets a test check what a save keeps.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class GameMenuTests : EngineTest
{
	// Seeds whose first roll is 0.82 (every bribe fails), 0.04 (every bribe works) and 0.43.
	const int failSeed = 4;
	const int successSeed = 14;
	const int middleSeed = 9;

	static void Bust(double money)
	{
		Manager.money.amount = money;
		Manager.bustedManager.PlayerBusted();
		Wait(frame);
	}

	static void Bribe(int option, int seed)
	{
		UnityEngine.Random.InitState(seed);
		Click("Bribe" + option + "Button");
		Wait(3.1f);
	}

	[Fact]
	public void G6_BustedMenuBribesThenLeavesAndUnfreezes()
	{
		Play();
		// 10000 cents shows as $ 100.- in the busted bar.
		Bust(10000);
		string shown = Show();
		Assert.Contains("menu: BustedMenu", shown);
		Assert.Contains("UpperBustedBar/Money: $ 100.-", shown);
		UnityEngine.Random.InitState(successSeed);
		Click("Bribe1Button");
		Assert.Contains("BustedMenu/BribeAwait", Show());
		Click("Bribe2Button");
		// The second bribe is ignored while the first is pending, so only Bribe1's half (10000
		// down to 5000) is taken.
		Assert.Equal(5000, Manager.money.amount);
		Wait(3f);
		Assert.Contains("BustedMenu/BribeSuccess", Show());
		Click("LeaveButton");
		Assert.Contains("menu: UnitsMenu", Show());
		Assert.Equal(5000, Manager.money.amount);
		Assert.False(Manager.frozen);
		Assert.False(Manager.bustedManager.bustedData.busted);
	}

	[Fact]
	public void G6_BribeCostAndOddsFollowTheOption()
	{
		Play();
		string[] outcome = { "BribeFail", "BribeSuccess", "BribeSuccess" };
		// Runs the options from 2 down to 0. Costs are 60, 50 and 40 percent of $ 100, which
		// leaves 4000, 5000 and 6000 cents. With a roll of 0.43, options 2 and 1 work and option 0
		// fails.
		for (int i = 2; i >= 0; i--)
		{
			Bust(10000);
			Assert.Contains("Bribe" + i + "Button/Cost: $ " + (40 + 10 * i) + ".-", Show());
			Bribe(i, middleSeed);
			Assert.Equal(10000 * (0.6 - 0.1 * i), Manager.money.amount, 6);
			Assert.Contains("BustedMenu/" + outcome[i], Show());
			// A failed bribe keeps the busted menu open, so only the successful ones are left.
			if (i > 0)
			{
				Click("LeaveButton");
			}
		}
	}

	[Fact]
	public void G6_FailedBribeSurvivesReloadAndPlanBPaysInFull()
	{
		Play();
		Bust(10000);
		Bribe(0, failSeed);
		Assert.Contains("BustedMenu/BribeFail", Show());
		Restart();
		string shown = Show();
		Assert.Contains("menu: BustedMenu", shown);
		Assert.Contains("BustedMenu/BribeFail", shown);
		Bribe(1, successSeed);
		// After a failed bribe, a later bribe is not taken: the money stays at 6000 and the fail
		// screen remains.
		Assert.Equal(6000, Manager.money.amount);
		Assert.Contains("BustedMenu/BribeFail", Show());
		Click("PlanBButton");
		shown = Show();
		Assert.Contains("menu: PlanBMenu", shown);
		// Plan B costs are 60 and 40 percent of the $ 60 left: $ 36 in full and $ 24 with an ad.
		Assert.Contains("FullButton/Cost: $ 36.-", shown);
		Assert.Contains("AdButton/Cost: $ 24.-", shown);
		Click("FullButton");
		// 6000 minus 3600 cents leaves 2400.
		Assert.Equal(2400, Manager.money.amount, 6);
		Assert.Contains("menu: UnitsMenu", Show());
		Assert.False(Manager.frozen);
	}

	[Fact]
	public void G6_PlanBAdPaysLessOnlyAfterTheAd()
	{
		Play();
		Bust(10000);
		Bribe(0, failSeed);
		Click("PlanBButton");
		AdNetwork.fill = false;
		Click("AdButton");
		// With no ad to show, the menu, the freeze and the money stay as they were.
		Assert.Contains("menu: PlanBMenu", Show());
		Assert.True(Manager.frozen);
		Assert.Equal(6000, Manager.money.amount);
		AdNetwork.fill = true;
		Click("AdButton");
		// The ad option takes 2400 of the 6000 cents and leaves 3600.
		Assert.Equal(3600, Manager.money.amount, 6);
		Assert.Contains("menu: UnitsMenu", Show());
		Assert.False(Manager.bustedManager.bustedData.busted);
	}

	[Fact]
	public void G7_MenuButtonsOpenMenusWithTheirBars()
	{
		Play();
		Click("UtilityMenuButton");
		string shown = Show();
		Assert.Contains("menu: UtilityMenu", shown);
		Assert.Contains("UpperBar/Money", shown);
		// The utility menu shows the upper bar but not the bottom bar; the automate menu shows
		// neither bar.
		Assert.DoesNotContain("BottomBar/", shown);
		Click("BackButton");
		Click("AutomateMenuButton");
		shown = Show();
		Assert.Contains("menu: AutomateMenu", shown);
		Assert.DoesNotContain("UpperBar/", shown);
		Program.Key(KeyCode.Escape);
		shown = Show();
		Assert.Contains("menu: UnitsMenu", shown);
		Assert.Contains("button: BottomBar/UtilityMenuButton", shown);
	}

	[Fact]
	public void G7_MenuKeySwapsUnitsAndUtilityOnlyAndEscapeKeepsBusted()
	{
		Play();
		Program.Key(KeyCode.Menu);
		Assert.Contains("menu: UtilityMenu", Show());
		Program.Key(KeyCode.Menu);
		Assert.Contains("menu: UnitsMenu", Show());
		Click("AutomateMenuButton");
		// Only units and utility toggle with the Menu key; from the automate menu it changes
		// nothing.
		Program.Key(KeyCode.Menu);
		Assert.Contains("menu: AutomateMenu", Show());
		Bust(10000);
		Program.Key(KeyCode.Escape);
		Program.Key(KeyCode.Menu);
		// The busted menu stays open through both Escape and Menu.
		Assert.Contains("menu: BustedMenu", Show());
		Bribe(0, failSeed);
		Click("PlanBButton");
		Program.Key(KeyCode.Escape);
		Assert.Contains("menu: PlanBMenu", Show());
	}

	[Fact]
	public void G7_SideScreensHideAtStartAndAnswerTheirKeys()
	{
		Play();
		Click("UtilityMenuButton");
		Assert.DoesNotContain("menu: HelpScreen", Show());
		Click("HelpButton");
		Assert.Contains("menu: HelpScreen", Show());
		// The help screen is shown by moving it to its parent's origin.
		Assert.Equal(Vector3.zero, GameObject.Find("HelpScreen").transform.localPosition);
		Program.Key(KeyCode.Menu);
		string shown = Show();
		Assert.DoesNotContain("menu: HelpScreen", shown);
		Assert.Contains("menu: UtilityMenu", shown);
		Click("CreditsButton");
		Program.Key(KeyCode.Escape);
		shown = Show();
		Assert.DoesNotContain("menu: CreditsScreen", shown);
		Assert.Contains("menu: UtilityMenu", shown);
	}

	[Fact]
	public void G8_TutorialStepsAdvanceAndReopenAfterRestart()
	{
		Play();
		Assert.Contains("TutorialSteps/Step0", Show());
		Click("BuyButton");
		Wait(2.1f);
		Click("RunButton");
		Wait(1.1f);
		// A buy and a run with little money leave the first step in place; a run with 1000 cents
		// moves it to Step1.
		Assert.Contains("TutorialSteps/Step0", Show());
		Manager.money.amount = 1000;
		Click("RunButton");
		Wait(1.1f);
		Assert.Contains("TutorialSteps/Step1", Show());
		Restart();
		Click("ResumeButton");
		Wait(0.3f);
		Assert.Contains("TutorialSteps/Step1", Show());
		// The reached step is saved: after a restart Step1 shows again and Step0 does not.
		Assert.DoesNotContain("TutorialSteps/Step0", Show());
		Manager.money.amount = 7000;
		Click("RunButton");
		Wait(1.1f);
		// A run at 7000 cents does not bring up Step2; a restart after the following buy shows no
		// step until the next run.
		Assert.DoesNotContain("TutorialSteps/Step2", Show());
		Click("BuyButton");
		Wait(2.1f);
		Restart();
		Click("ResumeButton");
		Wait(0.3f);
		Assert.DoesNotContain("TutorialSteps/Step", Show());
		Click("RunButton");
		Wait(1.1f);
		Assert.Contains("TutorialSteps/Step2", Show());
		Click("BuyButton", 2);
		Wait(5.1f);
		Assert.DoesNotContain("TutorialSteps/Step", Show());
		Manager.money.amount = 200000;
		Wait(frame);
		Click("BuyButton", 2);
		// With 200000 cents, the second business's buy button brings up Step3 at once.
		Assert.Contains("TutorialSteps/Step3", Show());
		Restart();
		Click("ResumeButton");
		Assert.Contains("TutorialSteps/Step3", Show());
		Wait(5.1f);
		// Step3 comes back after a restart and is gone again within 5.1 seconds.
		Assert.DoesNotContain("TutorialSteps/Step", Show());
	}

	[Fact]
	public void G9_MuteButtonTogglesAndIsKeptInGameSoundFile()
	{
		Play();
		Click("UtilityMenuButton");
		C_MuteButton mute = Object.FindObjectOfType<C_MuteButton>();
		Assert.True(mute.toggleRender.enabled);
		Click("MuteButton");
		Assert.True(mute.soundGroup.muted);
		Assert.Equal(0f, mute.soundGroup.volume);
		Assert.False(mute.toggleRender.enabled);
		// The mute state is written at once to the GameSound file in the save folder and is read
		// back after the restart.
		Assert.Contains("\"muted\":true", File.ReadAllText(Path.Combine(saveFolder, "GameSound")));
		Restart();
		Click("ResumeButton");
		Click("UtilityMenuButton");
		mute = Object.FindObjectOfType<C_MuteButton>();
		Assert.True(mute.soundGroup.muted);
		Assert.False(mute.toggleRender.enabled);
		Click("MuteButton");
		Assert.False(mute.soundGroup.muted);
		Assert.Equal(1f, mute.soundGroup.volume);
		Assert.True(mute.toggleRender.enabled);
	}
}
