/*
 * Creates the shop's item buttons and moves between panels of them. CreateButtonForItem spawns a
 * button, fills in its sprite and price, and places it in the next itemLocations slot on the
 * current panel; a new hidden panel is added once a panel holds maxItemsOnPanel buttons. Static
 * hover and navigation events, along with the N key, drive the shopkeeper text and the panel
 * cycling. EnablePanel switches a panel and its child colliders together.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// 
/// Manages the spawning and panel navigation of the shop
/// 
/// <list type="bullet">
/// <item>
/// <para>
/// Contains Event Delegates to send messages between different components in the hierarchy.
/// These delegates let the manager know that something happend
/// </para>
/// </item>
/// </list>
/// 
/// </summary>
/// <seealso cref="ShopItemButton.onHover"/>
/// <seealso cref="ShopNavigationButton.NavigationButtonClicked"/>
public class ShopUIManager : MonoBehaviour 
{
    /// <summary>
    /// Held as fields so OnDestroy removes the same delegates that Awake added to the static
    /// events.
    /// </summary>
    public EventHandler onButtonHover;
    public EventHandler onNavigationButtonClicked;

    public GameObject shopItemButtonPrefab;

    /// <summary>
    /// Slot positions reused on every panel; fixedLocationIndex must stay below both
    /// itemLocations.Count and maxItemsOnPanel.
    /// </summary>
    public List<Transform> itemLocations;
    private int fixedLocationIndex;
    /// <summary>
    /// Index into panels for the next button; it advances each time a panel fills.
    /// </summary>
    private int panelIndexToAddTo;

    public List<Transform> panels;
    public int maxItemsOnPanel;

    public GameObject shopKeeper;

	// Use this for initialization
	void Awake () 
    {
        onButtonHover = new EventHandler(OnButtonHover);
        ShopItemButton.onHover += onButtonHover;

        onNavigationButtonClicked = new EventHandler(OnShopNavigationButtonClicked);
        ShopNavigationButton.NavigationButtonClicked += onNavigationButtonClicked;
	}

    void OnDestroy()
    {
        ShopItemButton.onHover -= onButtonHover;
        ShopNavigationButton.NavigationButtonClicked -= onNavigationButtonClicked;
    }
	
	// Use this for initialization
	void Start () 
    {        
	}
	
	// Update is called once per frame
	void Update () 
    {
        // The N key does the same as a NextPanel navigation button.
        if(Input.GetKeyDown(KeyCode.N))
        {
            ShowNextPanel();
        }
	}

    public void FillShop()
    {

    }

    public GameObject CreateButtonForItem(ShopItem item)
    {
        // Spawned at the origin; SetPositionForButton replaces the position.
        GameObject itembutton = (GameObject)GameObject.Instantiate(shopItemButtonPrefab, Vector3.zero, Quaternion.identity);

        ShopItemButton shopItemButton = itembutton.GetComponent<ShopItemButton>();

        shopItemButton.shopItem = item;
        SetPositionForButton(shopItemButton);

        shopItemButton.itemSpriteRenderer.sprite = item.sprite;
        shopItemButton.currencyLabel.text = item.price.ToString();

        return itembutton;
    }

    private void SetPositionForButton(ShopItemButton itemButton)
    {
        // panels[panelIndexToAddTo] must already exist: ShopManager's Start creates panel 0, and
        // each filled panel creates the next one.
        itemButton.transform.parent = panels[panelIndexToAddTo];

        itemButton.transform.position = itemLocations[fixedLocationIndex].position;

        // Buttons on an inactive panel start with their collider off, so they cannot be clicked
        // until EnablePanel turns it on.
        itemButton.GetComponent<BoxCollider2D>().enabled = itemButton.transform.parent.gameObject.activeInHierarchy;

        // With maxItemsOnPanel 3, slots 0, 1 and 2 fill panel 0; at slot 2 a new panel is created
        // and the next button goes to panel 1, slot 0. The next panel is created as soon as one
        // fills, even if no more items follow.
        if(fixedLocationIndex >= maxItemsOnPanel -1)
        {
            CreatePanel(false);

            panelIndexToAddTo++;

            fixedLocationIndex = 0;
        }
        else
        {
            fixedLocationIndex++;
        }
    }

    public void CreatePanel(bool startActive)
    {
        GameObject panel = new GameObject();
        panel.transform.parent = this.transform;
        // The name uses the index the panel is about to take, so the first panel is Panel_0.
        panel.name = "Panel_" + panels.Count;

        panels.Add(panel.transform);

        // ShopManager creates its first panel active; panels created by SetPositionForButton start
        // hidden.
        panel.SetActive(startActive);
    }

    /// <summary>
    /// Hides the first active panel and shows the one after it, wrapping around: with three panels
    /// and panel 2 showing, panel 0 is shown next.
    /// </summary>
    public void ShowNextPanel()
    {
        // With zero or one panel nothing changes.
        if(panels.Count > 1)
        {
            for (int i = 0; i < panels.Count; i++)
            {
                // activeInHierarchy is false for every panel while this object is inactive, so no
                // panel is found then; ShowPreviousPanel checks activeSelf instead.
                if (panels[i].gameObject.activeInHierarchy == true)
                {
                    EnablePanel(panels[i].gameObject, false);

                    if (i < panels.Count - 1)
                    {
                        EnablePanel(panels[i + 1].gameObject, true);
                        break;
                    }
                    else
                    {
                        EnablePanel(panels[0].gameObject, true);
                        break;
                    }
                }
            }
        }        
    }

    /// <summary>
    /// The mirror of ShowNextPanel: it steps back one panel and wraps from panel 0 to the last
    /// panel.
    /// </summary>
    public void ShowPreviousPanel()
    {

        if (panels.Count > 1)
        {
            for (int i = 0; i < panels.Count; i++)
            {
                if (panels[i].gameObject.activeSelf == true)
                {
                    EnablePanel(panels[i].gameObject, false);

                    if(i > 0)
                    {
                        EnablePanel(panels[i - 1].gameObject, true);
                        break;
                    }
                    else
                    {
                        EnablePanel(panels[panels.Count - 1].gameObject, true);
                        break;
                    }
                }
            }   
        }     
    }

    private void EnablePanel(GameObject panel, bool enable)
    {
        Debug.Log("Enabling/Disabling " + panel.name + "  " + enable);

        panel.SetActive(enable);

        // The colliders follow the panel's state, matching what SetPositionForButton set when the
        // button was created.
        foreach(BoxCollider2D collider in panel.GetComponentsInChildren<BoxCollider2D>())
        {
            collider.enabled = enable;
        }
    }

    /// <summary>
    /// Updates the description of the shopkeeper
    /// </summary>
    private void OnButtonHover(System.Object sender, System.EventArgs e)
    {
        ShopItemButton itemButton = sender as ShopItemButton;
        // The shopkeeper object must carry a TextMesh; it shows the hovered item's description.
        shopKeeper.GetComponent<TextMesh>().text = itemButton.shopItem.description;
    }

    private void OnShopNavigationButtonClicked(System.Object sender, System.EventArgs e)
    {
        // This cast assumes the sender is a ShopNavigationButton.
        ShopNavigationAction action = (sender as ShopNavigationButton).action;

        switch (action)
        {
            case ShopNavigationAction.NextPanel:
                ShowNextPanel();
                break;
            case ShopNavigationAction.PreviousPanel:
                ShowPreviousPanel();
                break;
            case ShopNavigationAction.CloseShop:
                // CloseShop hides this whole object, but the static subscription stays, because
                // OnDestroy does not run when an object is only deactivated.
                if (base.gameObject.activeInHierarchy == true)
                    base.gameObject.SetActive(false);
                break;
            case ShopNavigationAction.OpenShop:
                // OpenShop moves the shop back to the origin before showing it. It can only arrive
                // from a button outside this hidden hierarchy.
                this.transform.position = Vector3.zero;

                if (base.gameObject.activeInHierarchy == false)
                    base.gameObject.SetActive(true);
                break;            
        }

    }
}
