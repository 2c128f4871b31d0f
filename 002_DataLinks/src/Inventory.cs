using System.Collections.Generic;
using UnityEngine;
using DataPersist;

/*
* The Inventory holds what the player owns: the items (unlockables) and the wallet they are bought with.
* Both are saved in the Inventory file, on destroy, on quit and on pause.
*/
public class Inventory : MonoBehaviour
{
    protected static Inventory _instance;

    public static Inventory instance
    {
        get
        {
            // The shop can ask before this object's Awake has run, so it is looked up in the scene.
            if (_instance == null)
                _instance = FindObjectOfType<Inventory>();

            return _instance;
        }
    }

    public Currency wallet;

    protected List<GameObject> items = new List<GameObject>();
    protected InventoryPersistence persistence;

    void Awake()
    {
        _instance = this;

        persistence = DataPersistence.GetDataFile<InventoryPersistence>();

        // With no saved wallet the scene's wallet is adopted; otherwise the saved one replaces it.
        if (persistence.wallet == null)
            persistence.wallet = wallet;
        else
            wallet = persistence.wallet;
    }

    void OnDestroy()
    {
        Save();
    }

    void OnApplicationQuit()
    {
        Save();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
            Save();
    }

    /// <summary>
    /// The item becomes a child of the inventory.
    /// </summary>
    public void AddToInventory(GameObject item)
    {
        item.transform.parent = this.transform;
        items.Add(item);
    }

    public GameObject FindItemWithName(string itemName)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].name == itemName)
                return items[i];
        }

        return null;
    }

    /// <summary>
    /// Applies the saved data to the unlockables held, matched by the order they were added in.
    /// From then on the save follows their live data.
    /// </summary>
    public void Load()
    {
        List<Unlockable> unlockables = new List<Unlockable>();

        for (int i = 0; i < items.Count; i++)
        {
            Unlockable unlockable = items[i].GetComponent<Unlockable>();
            if (unlockable != null)
                unlockables.Add(unlockable);
        }

        persistence.LoadData(unlockables);
    }

    /// <summary>
    /// Pays the price when the wallet holds enough; otherwise the wallet is left as it is.
    /// </summary>
    public bool SubtractFromWallet(Currency price)
    {
        if (wallet.amount >= price.amount)
        {
            wallet.amount -= price.amount;
            return true;
        }

        return false;
    }

    protected void Save()
    {
        persistence.Save();
    }
}
