using System.Collections.Generic;
using UnityEngine;
using DataPersist;

[System.Serializable]
public class UnlockableData
{
    public bool unlocked;
    public int amount;
    public bool infinite;
}

/*  ----------- Unlockable -----------
 * 
 * Unlockables are Items the player can unlock, through for example buying the item in the shop
 * Unlockables live in the inventory.
 */
public class Unlockable : MonoBehaviour, DataInterface
{
    public UnlockableData unlockableData;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Unlock(bool unlock)
    {
        unlockableData.unlocked = unlock;
    }

    public void AssembleData(List<System.Object> data)
    {               
        // The same UnlockableData instance is added, not a copy, so later changes to it show in
        // the collected list.
        data.Add(unlockableData);
    }

    public void ApplyData(object data)
    {
        // Only an exact UnlockableData type is applied; any other type, including a subclass, is
        // ignored and the current data is kept.
        if(data.GetType().Equals(typeof(UnlockableData)))
        {
            this.unlockableData = data as UnlockableData;            
        }
    }

    public void IncreaseAmount(int amount)
    {
        unlockableData.amount += amount;
    }
}
