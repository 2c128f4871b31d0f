/*
 * Builds the shop at startup and turns item clicks into purchases. Awake subscribes to the static
 * ShopItemButton.onClicked event and finds the ShopUIManager. Start then creates the first panel
 * and finds the inventory before SetUpShop runs. SetUpShop spawns every shop item with its button
 * and places each pair's unlockable in the inventory. A click leads to Buy, which checks stock and
 * wallet and then moves one unit from the shop into the inventory.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/*
* ShopManager manages the shop. Players don't have direct acces to their inventory, that's why they can 'buy' their items in the shop :D
* 
* The ShopManager has a reference to a preferably empty inventory.
* The ShopManager must have references to the unlockable the player can unlock, and what they cost in the shops.
*/
public class ShopManager : MonoBehaviour
{
    /// <summary>
    /// Kept as a field so OnDestroy can remove the same delegate; otherwise the static event would
    /// keep calling into this manager after it is destroyed.
    /// </summary>
    private EventHandler onShopButtonClicked;

    public List<ShopItemUnlockablePair> shopItemUnlockablePairs;

    /// <summary>
    /// Shop item instances spawned by SetUpShop. Their count sets the x offset of the next item,
    /// and RemoveFromShop drops items whose stock reaches zero.
    /// </summary>
    protected List<ShopItem> shopItemsShown;
    private Inventory inventory;

    public ShopUIManager shopUIManager;

    // Use this for initialization
    void Awake()
    {        
        onShopButtonClicked = new System.EventHandler(OnShopItemButtonClicked);
        // The event is static, so a click on any ShopItemButton reaches this manager.
        ShopItemButton.onClicked += onShopButtonClicked;

        this.shopUIManager = FindObjectOfType(typeof(ShopUIManager)) as ShopUIManager;
    }

    void OnDestroy()
    {
        ShopItemButton.onClicked -= onShopButtonClicked;    
    }

    // Use this for initialization
    void Start()
    {
        if (shopUIManager != null)
        {
            // The first panel is created active before any button is placed, because
            // SetPositionForButton parents buttons to panels[panelIndexToAddTo].
            shopUIManager.CreatePanel(true);
        }
        
        // The inventory must be found before SetUpShop, which looks up and adds unlockables
        // through it.
        FindInventory();
        SetUpShop();
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void SetUpShop()
    {
        shopItemsShown = new List<ShopItem>();

        for (int i = 0; i < shopItemUnlockablePairs.Count; i++)
        {
            ShopItemUnlockablePair pair = shopItemUnlockablePairs[i];

            CreateShopItem(pair);
            CreateUnlockable(pair);
        }

        // Load is called only after every pair's unlockable has been added or found.
        inventory.Load();
    }

    private void CreateShopItem(ShopItemUnlockablePair shopItemUnlockablePair)
    {
        if(shopItemUnlockablePair.shopItemPrefab != null)
        {                
            GameObject tempShopItem = (GameObject)GameObject.Instantiate(shopItemUnlockablePair.shopItemPrefab.gameObject);
            // The clone keeps the prefab's name instead of Unity's "(Clone)" suffix.
            tempShopItem.name = shopItemUnlockablePair.shopItemPrefab.name;

            tempShopItem.transform.parent = this.transform;
            ShopItem tempItem = tempShopItem.GetComponent<ShopItem>();            

            shopUIManager.CreateButtonForItem(tempItem);
            
            // Stock comes from the pair and overrides the prefab's own amount; a value of zero
            // forces OutOfStock and logs a warning.
            tempItem.amount = shopItemUnlockablePair.amountInStock;
            
            if(tempItem.amount == 0)
            {
                Debug.LogWarning(tempItem.name + " is set Out of Stock by default because no amount was given");
                tempItem.currentStatus = ShopItemStatus.OutOfStock;
            }

            // Items are spaced 50 units apart along x, so the third item (Count 2) goes to x = 95.
            tempShopItem.transform.position = new Vector2(-5 + shopItemsShown.Count * 50, 0);

            // Stored on the pair so FindUnlockable can match a clicked item back to its
            // unlockable.
            shopItemUnlockablePair.shopItemInShop = tempItem;
            shopItemsShown.Add(tempItem);
        }        
        else 
        {
            Debug.LogWarning("ShopItemUnlockable Pair doesn't contain a ShopItem, a ShopItemButton can't be spawned without it");
        }        
    }

    private void CreateUnlockable(ShopItemUnlockablePair shopItemUnlockablePair)
    {
        if (shopItemUnlockablePair.unlockablePrefab != null)
        {
            // An unlockable with the same name already in the inventory is reused, so two pairs
            // with the same unlockable prefab share one instance.
            if (inventory.FindItemWithName(shopItemUnlockablePair.unlockablePrefab.name) == null)
            {
                GameObject unlockable = (GameObject)GameObject.Instantiate(shopItemUnlockablePair.unlockablePrefab.gameObject);
                unlockable.name = shopItemUnlockablePair.unlockablePrefab.name;

                
                shopItemUnlockablePair.unlockableInInventory = unlockable.GetComponent<Unlockable>();

                inventory.AddToInventory(unlockable);
            }
            else
            {
                Debug.LogWarning("Unlockable is already in the inventory");
                shopItemUnlockablePair.unlockableInInventory = inventory.FindItemWithName(shopItemUnlockablePair.unlockablePrefab.name).GetComponent<Unlockable>();
            }
        }
        else
        {
            Debug.LogWarning("ShopItemUnlockable Pair doesn't contain an Unlockable, when buying this nothing will be added to the Inventory");
        }
    }

    private void FindInventory()
    {
        inventory = Inventory.instance;

        if (inventory == null)
            Debug.LogError("No inventory could be found!");
    }

    private void Buy(ShopItem itemToBuy)
    {
        Unlockable unlockableToBuy = FindUnlockable(itemToBuy);

        // Stock is checked first, then the wallet. Only when SubtractFromWallet returns true is
        // the item unlocked and one unit moved from the shop to the inventory; an item without an
        // unlockable adds nothing.
        if (itemToBuy.currentStatus == ShopItemStatus.InStock)
        {
            if(inventory.SubtractFromWallet(itemToBuy.price))
            {
                if (unlockableToBuy != null)
                {
                    unlockableToBuy.Unlock(true);
                    unlockableToBuy.IncreaseAmount(1);
                }

                itemToBuy.ReduceAmount(1);
            }     
        }
        else
        {
            Debug.LogWarning("Item not in stock");
        }

        // This runs whether or not a purchase happened, so an item that started with zero stock is
        // also dropped from shopItemsShown; Remove does nothing if the item is already gone.
        if (itemToBuy.amount == 0)
            RemoveFromShop(itemToBuy);
    }

    /// <summary>
    /// Matches by instance ID against each pair's spawned shop item. Returns null when no pair
    /// matches or the matching pair has no unlockable.
    /// </summary>
    private Unlockable FindUnlockable(ShopItem item)
    {
        Unlockable returnItem = null;

        for (int i = 0; i < shopItemUnlockablePairs.Count; i++)
        {

            ShopItem tempItem = shopItemUnlockablePairs[i].shopItemInShop;

            // The null check skips pairs whose shop item prefab was missing, so no item was
            // spawned for them.
            if(tempItem != null && tempItem.GetInstanceID() == item.GetInstanceID())
            {
                returnItem = shopItemUnlockablePairs[i].unlockableInInventory;
                break;
            }
        }

        return returnItem;
    }
    
    void RemoveFromShop(ShopItem item)
    {
        // This only removes the item from the list; it does not destroy the item or its button.
        shopItemsShown.Remove(item);
    }

    private void OnShopItemButtonClicked(object sender, System.EventArgs e)
    {
        // The sender is the ShopItemButton that raised onClicked.
        ShopItemButton itemButton = sender as ShopItemButton;
        Buy(itemButton.shopItem);        
    }
}
