/*
 * Save file holding unit containers, the busted manager and tutorial containers, money and the
 * frozen flag.
 */
using UnityEngine;
using System.Collections.Generic;
using DataPersist;

[System.Serializable]
public class C_Persistence : DataFile {
	public DataContainerList units;
	public DataContainer bustedManager;
	public DataContainer tutManager;
	public C_Resource money;
	public bool frozen;

	/// <summary>
	/// Creates any missing container first, so loading works on a file saved without them.
	/// </summary>
	public void LoadData(List<C_Unit> unitProxies, C_BustedManager busted, C_Tutorial tutorial) {
		if (units == null) {
			units = new DataContainerList();
		}
		units.LoadData<C_Unit>(unitProxies);

		if (bustedManager == null) {
			bustedManager = new DataContainer();
		}
		bustedManager.LoadData<C_BustedManager>(busted);

		if (tutManager == null) {
			tutManager = new DataContainer();
		}
		tutManager.LoadData<C_Tutorial>(tutorial);
	}

	protected override string GetFileName() {
		return "CapitalistGame";
	}
}
