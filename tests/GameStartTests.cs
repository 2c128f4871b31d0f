/*
 * Checks the main scene's start, save and resume: the start menu on a fresh folder, the resume
 * menu after a save, the autosave timing, and money earned while away. Saves are read and edited
 * as JSON at the CapitalistGame path. Earnings made while away are set up by moving lastSave into
 * the past, either in the live data file before unpausing or in the file on disk before a restart.
 */
using System;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class GameStartTests : EngineTest
{
	[Fact]
	public void G1_NewGameOpensStartMenuAndSaveReopensResume()
	{
		StartGame();
		Assert.Contains("menu: StartMenu", Show());
		Click("StartButton");
		Wait(0.3f);
		Click("BuyButton");
		Wait(2f);
		Restart();
		Assert.Contains("menu: ResumeMenu", Show());
		Assert.Equal(1, Manager.unitProxies[0].unitData.amount);
	}

	string SavePath
	{
		get { return Path.Combine(saveFolder, "CapitalistGame"); }
	}

	[Fact]
	public void G1_AutosaveAndPauseSaveAndResumeCatchesUp()
	{
		StartGame();
		Wait(9f);
		// No save file exists after 9 seconds, and one does by 10.5, so the first autosave comes
		// in between.
		Assert.False(File.Exists(SavePath));
		Wait(1.5f);
		Assert.True(File.Exists(SavePath));

		Click("StartButton");
		Wait(0.3f);
		Click("NotBought/BuyButton");
		Wait(2f);
		Click("RunButton");
		Engine.Pause(true);
		JObject save = JObject.Parse(File.ReadAllText(SavePath));
		Assert.Equal(1, (int)save["units"]["containers"][0]["data"][0]["amount"]);
		Assert.True((float)save["units"]["containers"][0]["data"][0]["runProgressTime"] > 0f);

		DataPersist.DataPersistence.GetDataFile<C_Persistence>().lastSave = DateTime.Now.AddSeconds(-100);
		Engine.Pause(false);
		// 100 seconds away finishes the cop's run that was under way, which pays 100 cents.
		Assert.Equal(100, Manager.money.amount);
		string shown = Show();
		Assert.Contains("menu: ResumeMenu", shown);
		Assert.Contains("ResumeMenu/EarnedWhileAway: $ 1.-", shown);
	}

	[Fact]
	public void G1_ReloadPaysOfflineRunsOfRunningAndAutomatedBusinesses()
	{
		Play(6500);
		Click("NotBought/BuyButton");
		Click("NotBought/BuyButton");
		Wait(5f);
		Click("AutomateMenuButton");
		Wait(0.3f);
		Click("AutomateButton");
		Click("AutomateMenu/BackButton");
		Click("RunButton", 2);

		// Away for five hours: the cop runs by itself for its four, the clerk's run ends once.
		Application.Quit();
		JObject save = JObject.Parse(File.ReadAllText(SavePath));
		save["lastSave"] = DateTime.Now.AddHours(-5);
		File.WriteAllText(SavePath, save.ToString());
		Restart();

		double earned = Manager.money.amount;
		// The bounds are 600 cents plus about 14,400 cop runs of 100 cents, one per second over
		// its four automated hours, with a few runs of slack either way.
		Assert.InRange(earned, 600 + 14390 * 100, 600 + 14402 * 100);
		Assert.Contains("menu: ResumeMenu", Show());
		Assert.Contains("ResumeMenu/EarnedWhileAway: $ " + string.Format("{0:n0}", Math.Floor(earned / 100)), Show());
		C_Unit cop = Manager.unitProxies[0];
		Assert.Equal(0f, cop.unitData.autoRunTimer);
		Click("ResumeButton");
		Wait(3f);
		// The offline runs are fully paid, so 3 seconds of play after resuming add nothing.
		Assert.Equal(earned, Manager.money.amount);
	}

	[Fact]
	public void G1_OfflineRunsStopWhereAutomationEndsAndGoOnForAlwaysAutomated()
	{
		Play();
		Click("NotBought/BuyButton");
		Wait(2f);
		C_Unit cop = Manager.unitProxies[0];

		// Automation ends before the run in progress does: that run alone is paid.
		cop.unitData.runProgressTime = 0.8f;
		cop.unitData.autoRunTimer = 0.5f;
		// runProgressTime 0.8 against autoRunTimer 0.5 is paid once, 100 cents.
		cop.SimulateRun(5);
		Assert.Equal(100, Manager.money.amount);

		// Always automated: the run in progress and four more are paid, and the next is under way.
		cop.unitData.autoRun = true;
		cop.unitData.runProgressTime = 0.5f;
		cop.SimulateRun(5);
		Assert.Equal(600, Manager.money.amount);
		// The remaining 0.5 seconds and four full runs fill 4.5 of the 5 seconds, so 100 + 500 =
		// 600 cents, and the sixth run is 0.5 seconds along.
		Assert.Equal(0.5f, cop.unitData.runProgressTime, 3);

		// A second manager leaves the first in place.
		C_UnitManager manager = Manager;
		new GameObject("Duplicate").AddComponent<C_UnitManager>();
		Assert.Same(manager, Manager);
	}
}
