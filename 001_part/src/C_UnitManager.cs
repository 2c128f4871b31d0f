/*
 * Provides the scene's single unit manager through a static property that searches the scene on
 * first use. On Awake it creates unit instances from prefabs, loads saved unit, busted and
 * tutorial data and money, then credits the time since the last save through each unit's offline
 * simulation. LateUpdate watches the money amount to redraw displays and raise onMoneyChange, and
 * counts down to periodic saves. Saving also happens on destroy, on quit and on pause, and
 * resuming from pause re-runs the offline simulation.
 */
using UnityEngine;
using System.Collections.Generic;
using DataPersist;

public class C_UnitManager: MonoBehaviour
{
	protected static C_UnitManager _unitManager;

	[SerializeField]
	protected List<C_Unit> unitPrefabs;
	[HideInInspector]
	public List<C_Unit> unitProxies;

	protected C_Persistence persistence;
	protected bool persistInitd;

	public C_Resource money;
	public BaseDelegate onMoneyChange;

	public BaseIntDelegate onUnitBought;

	protected double lastMoneyAmount;
	public List<C_MoneyDisplay> playerMoneyDisplay;

	public float autoSaveTime;
	protected float autoSaveTimer;

	//Busted
	public C_BustedManager bustedManager;

	public C_Tutorial tutorial;

	public C_MoneyDisplay earnedWhileAwayDisplay;

	public static C_UnitManager unitManager
	{
		get
		{
			if(_unitManager == null)
			{
				_unitManager = GameObject.FindObjectOfType<C_UnitManager>();
			}

			return _unitManager;
		}
	}


	public bool frozen
	{
		get
		{
			// The frozen flag lives on the persistence object, so it follows whatever data was
			// loaded.
			return persistence.frozen;
		}
		set
		{
			persistence.frozen = value;
		}
	}
	
	void Awake ()
	{
		InitUnitManager();
	}

	protected void InitUnitManager()
	{
		// A duplicate manager destroys its object and leaves the static reference as it is.
		if(_unitManager != null && _unitManager != this)
		{
			Destroy(gameObject);
			return;
		}

		_unitManager = this;

		Application.runInBackground = true;

		//Set Units
		unitProxies = new List<C_Unit>();
		for(int i = 0; i < unitPrefabs.Count; i++)
		{
			C_Unit unit = (C_Unit)AutoInstance.GetInstance(unitPrefabs[i]);
			// Skips an instance that is already listed, so the same returned unit never appears
			// twice.
			if(! unitProxies.Contains(unit))
			{
				unitProxies.Add(unit);
			}
			unit.transform.parent = transform;
		}

		// Loading must come before SimulateOffTime, which reads the restored timers and last save
		// time; persistInitd is set last, so Save does nothing until setup is complete.
		LoadData();
		autoSaveTimer = autoSaveTime;
		SimulateOffTime();
		persistInitd = true;
	}

	void Start ()
	{
		// With no save the start menu opens; with a save the resume menu opens unless the player
		// is busted.
		if(! persistence.saveGameExisted)
		{
			C_MenuManager.menuManager.OpenStartMenu();
		}
		else if(persistence.saveGameExisted && ! bustedManager.bustedData.busted)
		{
			C_MenuManager.menuManager.OpenResumeMenu();
		}
	}

	protected void LoadData()
	{
		persistence = DataPersistence.GetDataFile<C_Persistence>();

		persistence.LoadData(unitProxies, bustedManager, tutorial);

		// When the save has no money, the scene's resource is handed to persistence; otherwise the
		// saved resource replaces it.
		if(persistence.money == null)
		{
			persistence.money = money;
		}
		else
		{
			money = persistence.money;
		}
	}

	protected void SimulateOffTime()
	{
		System.DateTime now = System.DateTime.Now;
		System.TimeSpan span = now-persistence.lastSave;
		double seconds = span.TotalSeconds;

		double value = money.amount;

		for(int i = 0; i < unitProxies.Count; i++)
		{
			// Time away is cut to whole seconds, so 90.7 seconds simulates 90.
			unitProxies[i].SimulateRun((int)seconds);
		}

		// Shows the money gained by the simulation, found as the amount after minus the amount
		// before.
		earnedWhileAwayDisplay.UpdateDisplay(money.amount-value);
	}


	public void BoughtUnit(C_Unit unit)
	{
		// The listeners get the unit's position in unitProxies, or -1 if the unit is not listed.
		int unitIndex = unitProxies.IndexOf(unit);

		if(onUnitBought != null)
		{
			onUnitBought(unitIndex);
		}
	}
	

	void LateUpdate ()
	{
		MoneyChangedCheck();
		AutoSaveUpdate();
	}

	protected void MoneyChangedCheck()
	{
		// Compares with last frame's amount, so any number of changes within a frame leads to one
		// redraw and one event.
		if(money.amount != lastMoneyAmount)
		{
			lastMoneyAmount = money.amount;
			UpdateMoneyDisplays();
			if(onMoneyChange != null)
			{
				onMoneyChange();
			}
		}
	}

	public void UpdateMoneyDisplays()
	{
		for(int i = 0; i < playerMoneyDisplay.Count; i++)
		{
			playerMoneyDisplay[i].UpdateDisplay(money.amount);
		}
	}

	protected void AutoSaveUpdate()
	{
		// An autoSaveTime of zero or less turns off periodic saving.
		if(autoSaveTime > 0f)
		{

			autoSaveTimer-=Time.deltaTime;
			if(autoSaveTimer <= 0f)
			{
				autoSaveTimer = autoSaveTime;
				Save();
			}
		}
	}
	
	public void Save()
	{
		if(persistInitd)
		{
			persistence.Save();
		}
	}

	void OnDestroy()
	{
		Save();
		Application.runInBackground = false;
	}

	void OnApplicationQuit()
	{
		Save();
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if(pauseStatus)
		{
			Save();
		}
		else
		{
			double value = money.amount;
			SimulateOffTime();
			for(int i = 0; i < unitProxies.Count; i++)
			{
				// Each unit raises onRefreshAll so its display redraws from the simulated state.
				unitProxies[i].RefreshAll();
			}

			value = money.amount - value;
			earnedWhileAwayDisplay.UpdateDisplay(value);

			if(! bustedManager.bustedData.busted)
			{
				C_MenuManager.menuManager.OpenResumeMenu();
			}
		}
	}

	void Update ()
	{

	}
}
