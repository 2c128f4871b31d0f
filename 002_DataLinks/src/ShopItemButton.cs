using UnityEngine;
using GameStuff;
using Buttons2D;

/// <summary>
/// 
/// Buy... Something
/// 
/// <list type="bullet">
/// <item>
/// <para>
/// An event class is used to have a more clean and decupled solution, 
/// this class lets the ShopManager know the item was clicked so it can be bought
/// </para>
/// </item>
/// </list>
/// 
/// </summary>
/// <seealso cref="Button2DResponse"/>
public class ShopItemButton : Button2DResponse 
{
    public ShopItem shopItem;

    public TextMesh currencyLabel;
    public SpriteRenderer itemSpriteRenderer;

    /// <summary>
    /// Static events are shared by every button. The sender is the button itself, so subscribers
    /// read shopItem from it. 'new' hides the inherited member of the same name.
    /// </summary>
    public new static event System.EventHandler onClicked = delegate { };
    public static event System.EventHandler onHover       = delegate { };

    // Use this for initialization
    void Start () 
    {
        if (shopItem.amount <= 0)
        {
            itemSpriteRenderer.color = Color.red;
        }       
	}

    // Update is called once per frame
    void Update() 
    {
    }

    public override void OnLeftClickUp()
    {
        // The event is raised before the stock check, so a purchase that empties the stock turns
        // the sprite red on that same click.
        onClicked(this, null);

        if(shopItem.amount <= 0)
        {
            itemSpriteRenderer.color = Color.red;
        }
    }

    public override void OnHover()
    {
        base.OnHover();
        onHover(this, null);
    }
}
