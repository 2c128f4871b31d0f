using System.Collections.Generic;
using UnityEngine;
using DataPersist;

/// <summary>
/// Save file of the inventory: its unlockables, in the order they were added, and the wallet.
/// </summary>
[System.Serializable]
public class InventoryPersistence : DataFile
{
    public DataContainerList unlockables;
    public Currency wallet;

    public void LoadData(List<Unlockable> items)
    {
        // An empty save has no list yet, so one is made before the unlockables read from it.
        if (unlockables == null)
            unlockables = new DataContainerList();

        unlockables.LoadData<Unlockable>(items);
    }

    protected override string GetFileName()
    {
        return "Inventory";
    }
}
