/*
 * Builds the main scene in code when it is loaded: Load registers Build under the scene name and
 * then loads it, and Build creates the camera, the managers, every menu and its buttons, and
 * finally hands the menus to the menu manager. Small factory methods make each piece, and Button,
 * Text, Art, Money, Timer and ProgressBar all end in New, which places an object at a local
 * position under its parent. The static asset flag switches New to making prefab assets while
 * UnitDisplay and AutomateArea build the row and panel handed to the two lists as their prefabs,
 * and both turn it off again before returning. Protected inspector fields are filled by reflection
 * through SetField.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using Buttons2D;
using GameSounds;
using DataLinks;

/// <summary>
/// Builds the game's main scene on the engine stand-in, filling the fields as the inspector would.
/// Every button has a collider, a position on screen and a clear name, which is what the host's
/// click command matches.
/// </summary>
public class SceneBuilder
{
	/// <summary>
	/// Load uses this one name both to register Build and to load the scene, so the two always
	/// agree.
	/// </summary>
	public const string sceneName = "Main";

	// Asset mode: new objects are prefab assets, parented under the asset being built.
	protected static bool asset;

	/// <summary>
	/// Registers the main scene and loads it.
	/// </summary>
	public static void Load()
	{
		// The builder has to be registered before LoadLevel asks for the scene by this name.
		Engine.AddScene(sceneName, Build);
		Application.LoadLevel(sceneName);
	}

	public static void Build()
	{
		// Camera, sized by AutoResolution so that a 6.4 by 12 area is always on screen.
		GameObject camObj = New("Main Camera", null, 0f, 0f);
		// At z -10 the camera sits in front of the z 0 plane, where New puts every menu, text and
		// button.
		camObj.transform.position = new Vector3(0f, 0f, -10f);
		Camera cam = camObj.AddComponent<Camera>();
		// An orthographic size of 6 shows 12 units of height, from y -6 to 6, so the upper bars at
		// y 5.3 and the bottom bar at -5.2 sit just inside.
		cam.orthographicSize = 6f;
		// The lock's local position (3.2, 6) is a corner of the 6.4 by 12 area: half its width and
		// half its height away from the camera.
		Transform resolutionLock = New("ResolutionLock", camObj.transform, 3.2f, 6f).transform;
		AutoResolution autoRes = camObj.AddComponent<AutoResolution>();
		autoRes.useCamera = cam;
		autoRes.resolutionLock = resolutionLock;

		GameObject background = Art("Background", null, 0f, 0f).gameObject;
		// Moved to z 10, behind the z 0 content as seen from the camera at z -10.
		background.transform.position = new Vector3(0f, 0f, 10f);
		SpreadBackground spread = background.AddComponent<SpreadBackground>();
		spread.autoRes = autoRes;
		// 6.4 is the same width as the area the resolution lock marks.
		spread.normalWidth = 6.4f;

		New("Button2DManager", null, 0f, 0f).AddComponent<Button2DManager>();

		// Sounds: the manager with its player pool and one group, which the mute button toggles.
		GameObject soundPlayerPrefab = Engine.NewAsset("SoundPlayer");
		// Made as an asset rather than a scene object, and set as the manager's player prefab; it
		// carries its own AudioSource next to GameSoundPlayer.
		soundPlayerPrefab.AddComponent<AudioSource>();
		soundPlayerPrefab.AddComponent<GameSoundPlayer>();

		GameSoundManager soundManager = New("GameSoundManager", null, 0f, 0f).AddComponent<GameSoundManager>();
		soundManager.soundPlayerPrefab = soundPlayerPrefab;
		soundManager.poolSize = 4;
		soundManager.maxPoolSize = 8;
		// The group is a child of the manager and is the same group the mute button gets below;
		// with volume and pitch 1, a GameSoundAdjustor linked to it ends up at its original values
		// times the main volume and pitch alone.
		SoundGroup soundGroup = New("SoundGroup", soundManager.transform, 0f, 0f).AddComponent<SoundGroup>();
		soundGroup.groupData.volume = 1f;
		soundGroup.groupData.pitch = 1f;

		BuildDataLink();

		// Managers
		C_BustedManager bustedManager = New("BustedManager", null, 0f, 0f).AddComponent<C_BustedManager>();
		bustedManager.minMoney = 100000;
		bustedManager.minCheckTime = 60f;
		bustedManager.maxCheckTime = 120f;
		bustedManager.exponentialDivider = 10;
		bustedManager.searchTime = 10f;
		bustedManager.extraSearchPercentage = 1.2f;

		C_Tutorial tutorial = New("Tutorial", null, 0f, 0f).AddComponent<C_Tutorial>();
		tutorial.tutData.open = true;
		tutorial.tutData.index = 0;
		tutorial.displayOffset = new Vector3(0f, 0.9f, 0f);

		C_MenuManager menuManager = New("MenuManager", null, 0f, 0f).AddComponent<C_MenuManager>();

		C_UnitManager unitManager = New("UnitManager", null, 0f, 0f).AddComponent<C_UnitManager>();
		// unitPrefabs is protected, so it goes through SetField; the four units are listed from
		// cheapest to dearest, 500 up to 864000.
		SetField(unitManager, "unitPrefabs", new List<C_Unit>() {
			Unit("COP", 500, 1.07f, 2f, 1f, 100, 4),
			Unit("CLERK", 6000, 1.15f, 5f, 3f, 600, 4),
			Unit("JUDGE", 72000, 1.14f, 10f, 6f, 5400, 6),
			Unit("MAYOR", 864000, 1.13f, 20f, 12f, 43200, 8)
		});
		unitManager.money.name = "Money";
		// The player starts with 500, exactly the first cost of COP, the cheapest unit.
		unitManager.money.amount = 500;
		unitManager.autoSaveTime = 10f;
		unitManager.bustedManager = bustedManager;
		unitManager.tutorial = tutorial;

		// Bars
		GameObject upperBar = New("UpperBar", null, 0f, 5.3f);
		// The upper bar and the busted bar each hold their own money text, and both are registered
		// in playerMoneyDisplay.
		unitManager.playerMoneyDisplay.Add(Money("Money", upperBar.transform, 0f, 0f));

		GameObject upperBustedBar = New("UpperBustedBar", null, 0f, 5.3f);
		Text("Label", upperBustedBar.transform, -2f, 0f, "BUSTED");
		unitManager.playerMoneyDisplay.Add(Money("Money", upperBustedBar.transform, 1f, 0f));

		GameObject bottomBar = New("BottomBar", null, 0f, -5.2f);
		// Each menu button is 2 wide and they stand 2.1 apart, so neighbours leave a 0.1 gap: the
		// left one spans -3.1 to -1.1, the middle one -1 to 1.
		MenuButton("UnitsMenuButton", bottomBar.transform, -2.1f, 0f, "UNITS", C_BR_MenuButton.OpenMenu.units);
		MenuButton("UtilityMenuButton", bottomBar.transform, 0f, 0f, "UTILITY", C_BR_MenuButton.OpenMenu.utility);
		MenuButton("AutomateMenuButton", bottomBar.transform, 2.1f, 0f, "AUTOMATE", C_BR_MenuButton.OpenMenu.automate);

		// Start and resume
		GameObject startMenu = New("StartMenu", null, 0f, 0f);
		Text("Title", startMenu.transform, 0f, 2f, "CAPITALIST");
		Text("Text", startMenu.transform, 0f, 1f, "Bribe your way to a fortune.");
		// START, like CONTINUE below, opens the units menu and also gets the press scaling from
		// ScaleDown.
		ScaleDown(MenuButton("StartButton", startMenu.transform, 0f, -1.5f, "START", C_BR_MenuButton.OpenMenu.units));

		GameObject resumeMenu = New("ResumeMenu", null, 0f, 0f);
		Text("Title", resumeMenu.transform, 0f, 2f, "WELCOME BACK");
		Text("Text", resumeMenu.transform, 0f, 1f, "While you were away you earned");
		unitManager.earnedWhileAwayDisplay = Money("EarnedWhileAway", resumeMenu.transform, 0f, 0.4f);
		ScaleDown(MenuButton("ResumeButton", resumeMenu.transform, 0f, -1.5f, "CONTINUE", C_BR_MenuButton.OpenMenu.units));

		// Units: the list builds one display per unit; the tutorial steps and the looking glass
		// sit over it.
		GameObject unitsMenu = New("UnitsMenu", null, 0f, 0f);
		// The unit list and the automate list both start at y 3.6 with an offset of -2.1, so their
		// rows and panels share the same heights.
		C_UnitList unitList = New("UnitList", unitsMenu.transform, 0f, 0f).AddComponent<C_UnitList>();
		unitList.unitDisplayPrefab = UnitDisplay();
		unitList.startingPoint = New("StartingPoint", unitsMenu.transform, 0f, 3.6f).transform;
		unitList.offset = new Vector2(0f, -2.1f);
		tutorial.unitList = unitList;

		GameObject tutorialSteps = New("TutorialSteps", unitsMenu.transform, 0f, 0f);
		// Added in the order Step0 to Step3, so a step's place in tutorialObjects matches the
		// number in its name.
		tutorial.tutorialObjects.Add(Text("Step0", tutorialSteps.transform, 0f, 4.5f, "Buy a cop, then run him for money").gameObject);
		tutorial.tutorialObjects.Add(Text("Step1", tutorialSteps.transform, 0f, 4.5f, "Buy another cop to earn more").gameObject);
		tutorial.tutorialObjects.Add(Text("Step2", tutorialSteps.transform, 0f, 2.4f, "Buy a clerk").gameObject);
		tutorial.tutorialObjects.Add(Text("Step3", tutorialSteps.transform, 0f, 0f, "Careful: the police search whoever is still being bought").gameObject);
		// Hidden as in the editor; C_Tutorial shows the open step.
		foreach (GameObject step in tutorial.tutorialObjects)
		{
			step.SetActive(false);
		}

		C_BustedSearching searching = New("BustedSearching", unitsMenu.transform, 0f, 0f).AddComponent<C_BustedSearching>();
		searching.unitList = unitList;
		// At x -3.6 the looking glass starts left of the 3.2 half-width the resolution lock keeps
		// in view.
		searching.lookingGlass = Art("LookingGlass", searching.transform, -3.6f, 4.6f);
		searching.lerpSpeed = 5f;

		// Utility: sound toggle and the side screens.
		GameObject utilityMenu = New("UtilityMenu", null, 0f, 0f);
		Text("Title", utilityMenu.transform, 0f, 4.3f, "UTILITY");
		Button2D muteButton = Button("MuteButton", utilityMenu.transform, 0f, 2f, 3f, 1f, "SOUND");
		C_MuteButton mute = muteButton.gameObject.AddComponent<C_MuteButton>();
		// toggleRender is the SoundOn art, a child of the mute button itself.
		mute.soundGroup = soundGroup;
		mute.toggleRender = Art("SoundOn", muteButton.transform, 1.2f, 0f);
		// Each side screen is opened by its button here, with Enable set on, and closed by its own
		// CLOSE button, with Enable set off.
		GameObject helpScreen = SideScreen("HelpScreen", utilityMenu.transform, "Buy, run and automate businesses. Busy buyers get busted.");
		GameObject creditsScreen = SideScreen("CreditsScreen", utilityMenu.transform, "Made with DataLinks");
		Enable(Button("HelpButton", utilityMenu.transform, 0f, 0.5f, 3f, 1f, "HELP"), helpScreen, true);
		Enable(Button("CreditsButton", utilityMenu.transform, 0f, -1f, 3f, 1f, "CREDITS"), creditsScreen, true);
		MenuButton("BackButton", utilityMenu.transform, 0f, -5.2f, "BACK", C_BR_MenuButton.OpenMenu.units);

		// Automate: one panel per unit, and the popup shown after automating.
		C_AutomateSuccess automatePopup = New("AutomatePopup", null, 0f, 0f).AddComponent<C_AutomateSuccess>();
		Art("Back", automatePopup.transform, 0f, 0f);
		Text("Title", automatePopup.transform, 0f, 1.8f, "AUTOMATED!");
		automatePopup.iconRender = Art("Icon", automatePopup.transform, 0f, 1f);
		Text("Label", automatePopup.transform, 0f, 0.3f, "This business runs by itself for");
		automatePopup.timerText = Text("Text", automatePopup.transform, 0f, -0.2f, string.Empty);
		automatePopup.timer = Timer("Timer", automatePopup.transform, 0f, -0.8f);
		automatePopup.gameObject.AddComponent<C_EscDisable>();
		// The OK button turns off the popup that holds it; it and the side screens' close buttons
		// are the only buttons built here with collisionDepth 10.
		Enable(Button("CloseButton", automatePopup.transform, 0f, -1.8f, 3f, 0.8f, "OK"), automatePopup.gameObject, false).collisionDepth = 10;
		// The popup starts hidden; the automate list and the menu manager each hold a reference to
		// it.
		automatePopup.gameObject.SetActive(false);

		GameObject automateMenu = New("AutomateMenu", null, 0f, 0f);
		Text("Title", automateMenu.transform, 0f, 5.3f, "AUTOMATE");
		C_AutomateList automateList = New("AutomateList", automateMenu.transform, 0f, 0f).AddComponent<C_AutomateList>();
		// AutomateArea builds the panel as an asset, the same way UnitDisplay does for the unit
		// list.
		automateList.automateAreaPrefab = AutomateArea();
		automateList.startingPoint = New("StartingPoint", automateMenu.transform, 0f, 3.6f).transform;
		automateList.offset = new Vector2(0f, -2.1f);
		automateList.automatedPopup = automatePopup;
		MenuButton("BackButton", automateMenu.transform, 0f, -5.2f, "BACK", C_BR_MenuButton.OpenMenu.units);

		// Busted: three bribes over the options, an outcome display with its way out, and plan B.
		C_BustedMenu bustedMenu = New("BustedMenu", null, 0f, 0f).AddComponent<C_BustedMenu>();
		bustedMenu.bribeTime = 3f;
		Text("Title", bustedMenu.transform, 0f, 4.4f, "BUSTED!");
		bustedMenu.bustedBegin = Text("BustedBegin", bustedMenu.transform, 0f, 3.5f, "The police caught you. Pick a bribe.").gameObject;
		bustedMenu.bribeAwait = Text("BribeAwait", bustedMenu.transform, 0f, 3.5f, "Waiting for an answer...").gameObject;
		bustedMenu.bribeSuccess = Text("BribeSuccess", bustedMenu.transform, 0f, 3.5f, "The bribe worked!").gameObject;
		// LEAVE and PLAN B are children of the success and fail texts, 6.5 below them, which puts
		// them at y 3.5 - 6.5 = -3 in the menu; being children, they are active only while their
		// text is.
		BustedOption("LeaveButton", bustedMenu.bribeSuccess.transform, 0f, -6.5f, "LEAVE", bustedMenu, 3);
		bustedMenu.bribeFail = Text("BribeFail", bustedMenu.transform, 0f, 3.5f, "The bribe failed.").gameObject;
		BustedOption("PlanBButton", bustedMenu.bribeFail.transform, 0f, -6.5f, "PLAN B", bustedMenu, 4);
		// The bribes take option numbers 0 to 2 in the order of these odds, so the busted options
		// run 0 to 6 with no repeats: 3 leave, 4 plan B, 5 pay in full, 6 ad.
		string[] odds = { "30%", "50%", "70%" };
		for (int i = 0; i < odds.Length; i++)
		{
			// Rows step 1.2 down from 2.2: i 0, 1 and 2 give y 2.2, 1.0 and -0.2, and each row's
			// cost display sits at x 1.2 inside its button.
			Button2D option = BustedOption("Bribe" + i + "Button", bustedMenu.transform, 0f, 2.2f - i * 1.2f, "BRIBE " + odds[i], bustedMenu, i);
			bustedMenu.optionCostDisplays.Add(Money("Cost", option.transform, 1.2f, 0f));
		}
		// At y 1 the darkening art is centred on the middle bribe row.
		bustedMenu.darkenOptions = Art("DarkenOptions", bustedMenu.transform, 0f, 1f).gameObject;
		// A 4-long bar: it starts at x -2 and its end point is at 2.
		bustedMenu.bribeProgress = ProgressBar("BribeProgress", bustedMenu.transform, 0f, -1.5f, 4f);

		GameObject planBMenu = New("PlanBMenu", null, 0f, 0f);
		Text("Title", planBMenu.transform, 0f, 4.4f, "PLAN B");
		Text("Text", planBMenu.transform, 0f, 3.5f, "Pay the FBI and walk away.");
		// Each plan B cost display is a child of the option button returned by BustedOption.
		bustedMenu.planBFullCostDisplay = Money("Cost", BustedOption("FullButton", planBMenu.transform, 0f, 1.5f, "PAY IN FULL", bustedMenu, 5).transform, 1.2f, 0f);
		bustedMenu.planBAdCostDisplay = Money("Cost", BustedOption("AdButton", planBMenu.transform, 0f, 0f, "WATCH AN AD", bustedMenu, 6).transform, 1.2f, 0f);

		// The menu manager is wired last, once every menu it points at exists; the host's Show
		// reads most of these same fields.
		menuManager.unitsMenu = unitsMenu;
		menuManager.utilityMenu = utilityMenu;
		menuManager.resumeMenu = resumeMenu;
		menuManager.automateMenu = automateMenu;
		menuManager.bustedMenu = bustedMenu;
		menuManager.planBMenu = planBMenu;
		menuManager.startMenu = startMenu;
		menuManager.bottomBar = bottomBar;
		menuManager.upperBar = upperBar;
		menuManager.upperBustedBar = upperBustedBar;
		menuManager.automatePopup = automatePopup.gameObject;
	}

	/// <summary>
	/// DataLink with its modules on one object, and the platform modules that the leaderboards
	/// and URL parts choose from on children.
	/// </summary>
	protected static void BuildDataLink()
	{
		GameObject dataLink = New("DataLink", null, 0f, 0f);
		// DataLink, its six modules and AutoInit share one object; AutoInit is given a delay of 1.
		dataLink.AddComponent<DataLink>();
		dataLink.AddComponent<DataLinkAds>();
		dataLink.AddComponent<DataLinkAnalytics>();
		dataLink.AddComponent<DataLinkAchievements>();
		DataLinkLeaderboards leaderboards = dataLink.AddComponent<DataLinkLeaderboards>();
		DataLinkURL url = dataLink.AddComponent<DataLinkURL>();
		dataLink.AddComponent<DataLinkPersistence>();
		dataLink.AddComponent<AutoInit>().initDelay = 1f;

		// One child per platform, each holding both that platform's leaderboard module and its URL
		// module; the fields they go into are protected, hence SetField.
		GameObject web = New("Web", dataLink.transform, 0f, 0f);
		GameObject android = New("Android", dataLink.transform, 0f, 0f);
		GameObject iOS = New("iOS", dataLink.transform, 0f, 0f);
		SetField(leaderboards, "webModule", web.AddComponent<DataLinkLB_Web>());
		SetField(leaderboards, "androidModule", android.AddComponent<DataLinkLB_GPG>());
		SetField(leaderboards, "iOSModule", iOS.AddComponent<DataLinkLB_GC>());
		SetField(url, "webModule", web.AddComponent<DataLinkURL_Web>());
		SetField(url, "androidModule", android.AddComponent<DataLinkURL_Android>());
		SetField(url, "iOSModule", iOS.AddComponent<DataLinkURL_iOS>());
	}

	protected static C_Unit Unit(string unitName, double cost, float coefficient, float buyTime, float runTime, double revenue, int hours)
	{
		// Made with Engine.NewAsset directly, so a unit is an asset whatever the asset flag is,
		// with a blank icon named after it.
		C_Unit unit = Engine.NewAsset(unitName).AddComponent<C_Unit>();
		unit.unitName = unitName;
		unit.icon = Blank(unitName);
		unit.initialCost = cost;
		unit.coefficient = coefficient;
		unit.buyTime = buyTime;
		unit.initialRunTime = runTime;
		unit.initialRevenue = revenue;
		// Both the revenue multiplier and the auto-run revenue multiplier start at 1.
		unit.revenueMultiplier = 1;
		unit.autoRunHours = hours;
		unit.autoRunRevenueMult = 1;
		return unit;
	}

	/// <summary>
	/// One business row: before the first purchase only its name and buy button; afterwards the
	/// icon (a run button) with the amount, the run bar and the buy bar.
	/// </summary>
	protected static C_UnitDisplay UnitDisplay()
	{
		// While asset is true every New call makes an asset, so the row and all its children are
		// assets; it goes back to false before the return, or the rest of the scene would be built
		// as assets too.
		asset = true;
		C_UnitDisplay display = New("UnitDisplay", null, 0f, 0f).AddComponent<C_UnitDisplay>();
		Transform root = display.transform;
		display.nameText = Text("Name", root, 0f, 0.75f, string.Empty);

		display.notBoughtObject = New("NotBought", root, 0f, 0f);
		// The first buy button is 5 wide, so its label lands at -5/2 + 0.8 = -1.7, left of the
		// price at 1.5.
		Button2D firstBuy = Button("BuyButton", display.notBoughtObject.transform, 0f, -0.1f, 5f, 1f, "BUY");
		firstBuy.gameObject.AddComponent<C_BR_UnitBuy>().unitDisplay = display;
		display.firstBuyButton = firstBuy;
		display.firstBuyDisplay = Money("Price", firstBuy.transform, 1.5f, 0f);
		display.firstBuyActive = Art("Active", firstBuy.transform, 0f, 0f).gameObject;
		display.firstBuyInactive = Art("Inactive", firstBuy.transform, 0f, 0f).gameObject;

		display.boughtObject = New("Bought", root, 0f, 0f);
		Transform bought = display.boughtObject.transform;
		// The icon button has no label; it gets a C_BR_UnitRun just like the RunButton bar below,
		// so both run the unit, and it also carries the unit's icon renderer and the amount text.
		Button2D icon = Button("IconButton", bought, -2.3f, -0.1f, 1.2f, 1.2f, null);
		icon.gameObject.AddComponent<C_BR_UnitRun>().unitDisplay = display;
		display.runButtonIcon = icon;
		display.unitIcon = icon.gameObject.AddComponent<SpriteRenderer>();
		display.amountText = Text("Amount", icon.transform, 0f, -0.45f, string.Empty);

		Button2D run = Button("RunButton", bought, 0.6f, 0.25f, 4.4f, 0.6f, null);
		run.gameObject.AddComponent<C_BR_UnitRun>().unitDisplay = display;
		display.runButtonBar = run;
		display.runProgress = ProgressBar("RunProgress", run.transform, 0f, 0f, 4.4f);
		display.revenueDisplay = Money("Revenue", run.transform, -1f, 0f);
		display.runTimer = Timer("Timer", run.transform, 1.4f, 0f);

		// The row has two objects named BuyButton, under NotBought and under Bought; since Click
		// needs a '/' before a longer name, Bought/BuyButton matches only this one.
		Button2D buy = Button("BuyButton", bought, 0.6f, -0.45f, 4.4f, 0.6f, "BUY");
		buy.gameObject.AddComponent<C_BR_UnitBuy>().unitDisplay = display;
		display.buyButton = buy;
		display.buyBarRender = buy.gameObject.AddComponent<SpriteRenderer>();
		// The locked and open bars are sprites only, not placed objects; buyBarRender on this
		// button is the renderer that shows one of them.
		display.lockedBuyBar = Blank("LockedBuyBar");
		display.openBuyBar = Blank("OpenBuyBar");
		display.buyProgress = ProgressBar("BuyProgress", buy.transform, 0f, 0f, 4.4f);
		display.buyDisplay = Money("Price", buy.transform, 1.2f, 0f);

		// At (-2.3, 0.6) the AUTO display sits just above the icon button at (-2.3, -0.1).
		display.autoRunDisplay = New("AutoRun", bought, -2.3f, 0.6f);
		Text("Label", display.autoRunDisplay.transform, 0f, 0f, "AUTO");
		display.autoRunLeft = New("Circle", display.autoRunDisplay.transform, 0f, 0f).AddComponent<C_CircleDisplay>();
		display.autoRunLeft.displayLerp = 5f;
		display.autoRunLeft.lowest = Art("Lowest", display.autoRunLeft.transform, 0f, 0f);
		display.autoRunLeft.low = Art("Low", display.autoRunLeft.transform, 0f, 0f);
		display.autoRunLeft.high = Art("High", display.autoRunLeft.transform, 0f, 0f);
		display.autoRunLeft.filledColor = Color.white;
		// The three-value Color constructor gives alpha 1, so the empty colour is opaque black.
		display.autoRunLeft.emptyColor = new Color(0f, 0f, 0f);
		asset = false;
		return display;
	}

	/// <summary>
	/// One panel of the automate menu: icon, the line of hours, a state panel and the button.
	/// </summary>
	protected static C_AutomateArea AutomateArea()
	{
		// Same pattern as UnitDisplay: everything made until asset goes back to false is part of
		// the panel asset.
		asset = true;
		C_AutomateArea area = New("AutomateArea", null, 0f, 0f).AddComponent<C_AutomateArea>();
		Transform root = area.transform;
		area.icon = Art("Icon", root, -2.3f, 0f);
		area.automateText = Text("Text", root, 0.6f, 0.6f, string.Empty);
		area.notOwned = Text("NotOwned", root, 0.6f, 0.1f, "Not owned yet").gameObject;
		area.owned = Text("Owned", root, 0.6f, 0.1f, "Owned: ready to automate").gameObject;
		area.autoRunning = Text("Running", root, 0f, 0.1f, "Automated").gameObject;
		area.autoRunTimer = Timer("Timer", area.autoRunning.transform, 1.8f, 0f);
		area.automateButton = Button("AutomateButton", root, 0.6f, -0.5f, 4.4f, 0.6f, "AUTOMATE");
		area.automateButton.gameObject.AddComponent<C_BR_Automate>().automateArea = area;
		asset = false;
		return area;
	}

	protected static GameObject SideScreen(string name, Transform parent, string text)
	{
		// Placed aside as in the editor; C_SideScreen centres it.
		GameObject screen = New(name, parent, 8f, 0f);
		// x 8 puts the screen well beyond the 3.2 half-width kept on screen.
		screen.AddComponent<C_SideScreen>();
		screen.AddComponent<C_EscDisable>();
		// The key toggle targets the screen it sits on.
		screen.AddComponent<C_MenuKeyToggle>().target = screen;
		Art("Back", screen.transform, 0f, 0f);
		Text("Text", screen.transform, 0f, 1f, text);
		// The close button turns off the screen that holds it, and like the popup's OK gets
		// collisionDepth 10.
		Enable(Button("CloseButton", screen.transform, 0f, -3f, 3f, 1f, "CLOSE"), screen, false).collisionDepth = 10;
		return screen;
	}

	protected static Button2D MenuButton(string name, Transform parent, float x, float y, string label, C_BR_MenuButton.OpenMenu open)
	{
		// Every menu button is 2 by 1, its label at -2/2 + 0.8 = -0.2.
		Button2D button = Button(name, parent, x, y, 2f, 1f, label);
		button.gameObject.AddComponent<C_BR_MenuButton>().open = open;
		return button;
	}

	protected static Button2D BustedOption(string name, Transform parent, float x, float y, string label, C_BustedMenu bustedMenu, int option)
	{
		// Every busted option is 5 by 1, so its label lands at -1.7.
		Button2D button = Button(name, parent, x, y, 5f, 1f, label);
		C_BR_BustedOption response = button.gameObject.AddComponent<C_BR_BustedOption>();
		response.bustedMenu = bustedMenu;
		response.option = option;
		return button;
	}

	protected static Button2D Enable(Button2D button, GameObject target, bool on)
	{
		// on true makes the button show target and false hides it, as the open and close buttons
		// above use it.
		Button2DR_Enable response = button.gameObject.AddComponent<Button2DR_Enable>();
		response.target = target;
		response.on = on;
		// The button is returned so a caller can go on setting it, as the close buttons do with
		// collisionDepth.
		return button;
	}

	protected static void ScaleDown(Button2D button)
	{
		C_BR_ScaleDown response = button.gameObject.AddComponent<C_BR_ScaleDown>();
		// A pressed button shrinks towards 0.9 of its size.
		response.lowerScale = 0.9f;
		response.scaleSpeed = 1f;
	}

	/// <summary>
	/// A button: a box collider of the given size and the Button2D, with an optional label.
	/// </summary>
	protected static Button2D Button(string name, Transform parent, float x, float y, float width, float height, string label)
	{
		GameObject obj = New(name, parent, x, y);
		// The collider is sized in local units; Program.Click presses at the centre of
		// buttonCollider's bounds.
		obj.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
		Button2D button = obj.AddComponent<Button2D>();
		// A null label leaves the button bare, as with the icon and run bar; an empty string would
		// still add a Label object.
		if (label != null)
		{
			// The label starts 0.8 in from the left edge: for a 3-wide button, -1.5 + 0.8 = -0.7.
			Text("Label", obj.transform, -width / 2f + 0.8f, 0f, label);
		}
		return button;
	}

	protected static C_MoneyDisplay Money(string name, Transform parent, float x, float y)
	{
		TextMesh text = Text(name, parent, x, y, string.Empty);
		// The display gets the same TextMesh as its valueText, which starts empty.
		C_MoneyDisplay display = text.gameObject.AddComponent<C_MoneyDisplay>();
		display.valueText = text;
		// Ten scale names, from million up to decillion, in increasing order.
		display.amountStrings = new List<string>() {
			"million", "billion", "trillion", "quadrillion", "quintillion", "sextillion", "septillion",
			"octillion", "nonillion", "decillion"
		};
		return display;
	}

	protected static C_TimerDisplay Timer(string name, Transform parent, float x, float y)
	{
		TextMesh text = Text(name, parent, x, y, string.Empty);
		C_TimerDisplay timer = text.gameObject.AddComponent<C_TimerDisplay>();
		timer.timeText = text;
		return timer;
	}

	/// <summary>
	/// A bar that grows from its left end towards the end point.
	/// </summary>
	protected static C_ProgressBar ProgressBar(string name, Transform parent, float x, float y, float length)
	{
		C_ProgressBar bar = New(name, parent, x, y).AddComponent<C_ProgressBar>();
		// The bar starts at the left end, -length/2, with x scale 0, so it begins empty, and End
		// sits at +length/2: for length 4.4, at -2.2 and 2.2.
		bar.progressBar = Art("Bar", bar.transform, -length / 2f, 0f).transform;
		bar.progressBar.localScale = new Vector3(0f, 1f, 1f);
		bar.endPoint = New("End", bar.transform, length / 2f, 0f).transform;
		return bar;
	}

	protected static TextMesh Text(string name, Transform parent, float x, float y, string text)
	{
		TextMesh mesh = New(name, parent, x, y).AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	protected static SpriteRenderer Art(string name, Transform parent, float x, float y)
	{
		SpriteRenderer render = New(name, parent, x, y).AddComponent<SpriteRenderer>();
		// The sprite takes the object's name, so art can be told apart by name.
		render.sprite = Blank(name);
		return render;
	}

	/// <summary>
	/// Missing art: a blank placeholder sprite.
	/// </summary>
	protected static Sprite Blank(string name)
	{
		// Each call makes a new Sprite on which only the name is set.
		Sprite sprite = new Sprite();
		sprite.name = name;
		return sprite;
	}

	protected static GameObject New(string name, Transform parent, float x, float y)
	{
		// The asset flag picks the kind of object; the parent is set before the position, so x and
		// y are local to the parent, and with no parent they are world coordinates.
		GameObject obj = asset ? Engine.NewAsset(name) : new GameObject(name);
		if (parent != null)
		{
			obj.transform.parent = parent;
		}
		obj.transform.localPosition = new Vector3(x, y, 0f);
		return obj;
	}

	/// <summary>
	/// For the inspector's protected [SerializeField] fields.
	/// </summary>
	protected static void SetField(object target, string field, object value)
	{
		// Instance fields, public or not, are looked up by name on the object's runtime type; a
		// name not found gives null from GetField and so a NullReferenceException at SetValue.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}
}
