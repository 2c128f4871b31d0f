/*
 * Exercises the shop through simulated clicks and hovers on an EngineTest scene, checking wallet
 * debits, stock, panel paging, closing and reopening, and that purchases survive a relaunch.
 * ShopScene builds the item button asset and the shop objects inside the LoadScene callback,
 * storing inventory, ui and keeper in fields that the assertions read afterwards. ClearEvents must
 * run before each scene build, including after Relaunch, so that handlers subscribed in an earlier
 * scene are dropped. The last test drives Category and ItemCategoryManager directly, without a
 * scene.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Buttons2D;
using DataPersist;
using Xunit;

public class ShopTests : EngineTest
{
	Inventory inventory;
	ShopUIManager ui;
	TextMesh keeper;

	public ShopTests()
	{
		// xUnit creates a new instance for each test, so this wipes handlers left by the previous
		// test.
		ClearEvents();
	}

	// Static events outlive a reset engine, which sends no OnDestroy.
	static void ClearEvents()
	{
		// An empty delegate replaces every earlier subscriber and still leaves each field
		// non-null.
		System.EventHandler none = delegate { };
		typeof(ShopItemButton).GetField("onClicked", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, none);
		typeof(ShopItemButton).GetField("onHover", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, none);
		typeof(ShopNavigationButton).GetField("NavigationButtonClicked", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, none);
	}

	/// <summary>
	/// Builds a shop item whose description is "A " plus the name, which the keeper shows on hover,
	/// and an unlockable named name + "Unlock", which Owned looks up in the inventory.
	/// </summary>
	static ShopItemUnlockablePair Pair(string name, int price, int stock)
	{
		ShopItemUnlockablePair pair = new ShopItemUnlockablePair();
		pair.shopItemPrefab = Engine.NewAsset(name).AddComponent<ShopItem>();
		pair.shopItemPrefab.price.amount = price;
		pair.shopItemPrefab.description = "A " + name;
		pair.amountInStock = stock;
		pair.unlockablePrefab = Engine.NewAsset(name + "Unlock").AddComponent<Unlockable>();
		return pair;
	}

	static void NavButton(string name, ShopNavigationAction action, float x, float y)
	{
		// The button sits at (x, y), so ClickAt at those coordinates triggers its action: Next is
		// at (3, -3), Close at (-3, -3), Open at (-3, 3).
		Button(name, null, x, y, 0).gameObject.AddComponent<ShopNavigationButton>().action = action;
	}

	// Two items on panels of one: Hat (3, one in stock) on Panel_0, Car (20) on Panel_1; pairs
	// given come first.
	void ShopScene(int wallet, params ShopItemUnlockablePair[] first)
	{
		GameObject button = Engine.NewAsset("ItemButton");
		button.AddComponent<BoxCollider2D>();
		button.AddComponent<Button2D>();
		ShopItemButton itemButton = button.AddComponent<ShopItemButton>();
		itemButton.itemSpriteRenderer = button.AddComponent<SpriteRenderer>();
		itemButton.currencyLabel = button.AddComponent<TextMesh>();
		// Caller pairs are placed before Hat and Car, so a first pair that is not skipped takes
		// Panel_0 and pushes Hat to Panel_1.
		List<ShopItemUnlockablePair> pairs = new List<ShopItemUnlockablePair>(first) { Pair("Hat", 3, 1), Pair("Car", 20, 2) };
		LoadScene("Shop", delegate
		{
			Stand();
			inventory = new GameObject("Inventory").AddComponent<Inventory>();
			inventory.wallet.amount = wallet;
			ui = new GameObject("ShopUI").AddComponent<ShopUIManager>();
			ui.shopItemButtonPrefab = button;
			// The only item slot is at the origin, so ClickAt(0, 0) and Point(0, 0) always hit the
			// item on the visible panel.
			ui.itemLocations.Add(New("Slot", ui.transform, 0f, 0f).transform);
			ui.maxItemsOnPanel = 1;
			keeper = New("Keeper", null, 0f, 4f).AddComponent<TextMesh>();
			ui.shopKeeper = keeper.gameObject;
			new GameObject("Shop").AddComponent<ShopManager>().shopItemUnlockablePairs = pairs;
			NavButton("Next", ShopNavigationAction.NextPanel, 3f, -3f);
			NavButton("Close", ShopNavigationAction.CloseShop, -3f, -3f);
			NavButton("Open", ShopNavigationAction.OpenShop, -3f, 3f);
		});
	}

	/// <summary>
	/// Reads the saved data of an unlockable the inventory holds, found by its name, such as
	/// "HatUnlock".
	/// </summary>
	UnlockableData Owned(string name)
	{
		return inventory.FindItemWithName(name).GetComponent<Unlockable>().unlockableData;
	}

	[Fact]
	public void F12_ShopBuysThroughWalletPagesAndClosesAndOpens()
	{
		ShopScene(10);
		Assert.Equal(new[] { "Panel_0", "Panel_1", "Panel_2" }, ui.panels.ConvertAll(p => p.name));
		ShopItemButton hat = ui.panels[0].GetComponentInChildren<ShopItemButton>();
		Assert.Equal("3", hat.currencyLabel.text);
		Assert.False(ui.panels[1].gameObject.activeSelf);

		// Hat costs 3, so the wallet goes from 10 to 7, and the single stocked unit leaves it out
		// of stock and tinted red.
		ClickAt(0f, 0f);
		Assert.Equal("A Hat", keeper.text);
		Assert.Equal(7, inventory.wallet.amount);
		Assert.True(Owned("HatUnlock").unlocked);
		Assert.Equal(1, Owned("HatUnlock").amount);
		Assert.Equal(ShopItemStatus.OutOfStock, hat.shopItem.currentStatus);
		Assert.Equal(Color.red, hat.itemSpriteRenderer.color);

		ClickAt(3f, -3f);
		Assert.False(ui.panels[0].gameObject.activeSelf);
		Assert.True(ui.panels[1].gameObject.activeSelf);
		// Hovering alone does not update the keeper; the frame step is needed before its text
		// changes.
		Point(0f, 0f);
		Engine.Step(frame);
		Assert.Equal("A Car", keeper.text);

		ClickAt(-3f, -3f);
		Assert.False(ui.gameObject.activeSelf);
		ClickAt(-3f, 3f);
		Assert.True(ui.gameObject.activeSelf);
	}

	[Fact]
	public void F12_PurchaseRefusedWhenWalletShortAndKeptAfterReload()
	{
		ShopScene(10);
		ClickAt(0f, 0f);
		ClickAt(3f, -3f);
		// Car costs 20 and only 7 remain, so the purchase is refused and Car's stock stays at 2.
		ClickAt(0f, 0f);
		Assert.Equal(7, inventory.wallet.amount);
		Assert.False(Owned("CarUnlock").unlocked);
		Assert.Equal(2, ui.panels[1].GetComponentInChildren<ShopItemButton>().shopItem.amount);

		Application.Quit();
		Relaunch();
		ClearEvents();
		// ShopScene sets the wallet to 10 again, so the expected 7 shows the saved wallet
		// replacing that value.
		ShopScene(10);
		Assert.Equal(7, inventory.wallet.amount);
		Assert.True(Owned("HatUnlock").unlocked);
		Assert.Equal(1, Owned("HatUnlock").amount);
		Assert.False(Owned("CarUnlock").unlocked);
	}

	[Fact]
	public void PairWithoutShopItemIsSkippedAndOneWithoutUnlockableSellsNothing()
	{
		ShopItemUnlockablePair ghost = Pair("Ghost", 1, 1);
		ghost.shopItemPrefab = null;
		ShopItemUnlockablePair gift = Pair("Gift", 2, 1);
		gift.unlockablePrefab = null;
		ShopScene(10, ghost, gift);
		// Ghost has no shop item and gets no button, so Gift, given second, is the item shown on
		// Panel_0.
		Assert.Equal("Gift", ui.panels[0].GetComponentInChildren<ShopItemButton>().shopItem.name);
		ClickAt(0f, 0f);
		// Gift costs 2: 10 - 2 = 8, although it has no unlockable to grant.
		Assert.Equal(8, inventory.wallet.amount);
		ClickAt(3f, -3f);
		ClickAt(0f, 0f);
		// Hat, now on Panel_1, costs 3: 8 - 3 = 5.
		Assert.Equal(5, inventory.wallet.amount);
		Assert.True(Owned("HatUnlock").unlocked);
		Assert.NotNull(inventory.FindItemWithName("GhostUnlock"));
	}

	[Fact]
	public void F12_CategoryHoldsUpToMaxAndCarriesItsUnlockablesData()
	{
		Unlockable hat = new GameObject("Hat").AddComponent<Unlockable>();
		Unlockable cap = new GameObject("Cap").AddComponent<Unlockable>();
		Category hats = new Category();
		hats.unlockables = new List<Unlockable>();
		hats.categoryData = new CategoryData();
		hats.categoryData.maxItems = 1;
		hats.categoryData.unlockables = new DataContainerList();
		Assert.True(hats.AddItem(hat));
		// maxItems is 1, so a second unlockable is refused and the list keeps one entry.
		Assert.False(hats.AddItem(cap));
		Assert.Single(hats.unlockables);
		Assert.False(hats.RemoveItem(cap));

		hat.Unlock(true);
		hat.IncreaseAmount(2);
		List<object> saved = new List<object>();
		hats.AssembleData(saved);
		Category loaded = new Category();
		loaded.unlockables = new List<Unlockable> { cap };
		loaded.categoryData = new CategoryData();
		// Data of the wrong type leaves categoryData untouched, so maxItems stays 0.
		loaded.ApplyData("not category data");
		Assert.Equal(0, loaded.categoryData.maxItems);
		// The saved data was taken from hat, yet its unlocked flag and amount of 2 land on cap,
		// the only unlockable in the loaded category.
		loaded.ApplyData(saved[0]);
		Assert.Equal(1, loaded.categoryData.maxItems);
		Assert.True(cap.unlockableData.unlocked);
		Assert.Equal(2, cap.unlockableData.amount);

		// With infiniteItems set, the category accepts hat although it already holds cap.
		loaded.categoryData.infiniteItems = true;
		Assert.True(loaded.AddItem(hat));
		Assert.True(loaded.RemoveItem(cap));

		// The asset is registered before ItemCategoryManager.categoryManager is first used in this
		// test.
		Engine.AddResource("ItemCategoryManager/ItemCategoryManager", ScriptableObject.CreateInstance<ItemCategoryManager>());
		ItemCategoryManager.categoryManager.AddCategory("Hats");
		ItemCategoryManager.categoryManager.AddCategory("Cars");
		ItemCategoryManager.categoryManager.RemoveCategory("Hats");
		Assert.Equal(new[] { "Cars" }, ItemCategoryManager.categoryManager.categoryNames);
	}
}
