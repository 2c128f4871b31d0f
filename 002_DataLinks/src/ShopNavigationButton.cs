using System;
using UnityEngine;
using Buttons2D;

/// <summary>
/// 
/// This is a pretty generic class, subscribing to the delegate allows any class to check if something was clicked.
/// 
/// </summary>
/// <seealso cref="Button2DResponse"/>
public class ShopNavigationButton : Button2DResponse 
{
    public static event EventHandler NavigationButtonClicked = delegate { };
    public ShopNavigationAction action;

    // Use this for initialization
	void Start () 
    {		
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    /// <summary>
    /// Raises the shared static event with this button as sender; ShopUIManager reads action from
    /// it to choose the panel or shop command.
    /// </summary>
    public override void OnLeftClickUp()
    {
        base.OnLeftClick();
        NavigationButtonClicked(this, null);
    }
}
