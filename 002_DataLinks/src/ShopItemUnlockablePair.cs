/*
 * Links a shop item prefab and its starting stock to an unlockable prefab; ShopManager fills the
 * two hidden fields with the instances it spawns or finds.
 */
using UnityEngine;

[System.Serializable]
public class ShopItemUnlockablePair {

    public ShopItem shopItemPrefab;
    public int amountInStock;

    public Unlockable unlockablePrefab;

    [HideInInspector]
    public Unlockable unlockableInInventory;

    [HideInInspector]
    public ShopItem shopItemInShop;

    public void Buy()
    {
        // UnlockableData is a class, so changes made through theData land on the unlockable's own
        // data.
        UnlockableData theData = unlockableInInventory.unlockableData;

        if (theData.infinite == false)
            theData.amount++;

        if(theData.amount > 0 || theData.infinite == true)
            unlockableInInventory.Unlock(true);
    }
}
