/*
 * Stores one shop entry's price, text, sprite and stock; ReduceAmount lowers the stock and marks
 * the entry OutOfStock once it reaches zero.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour 
{
    public ShopItemStatus currentStatus;
    public Currency price;
    public string description;
    public Sprite sprite;
    public int amount;

    // Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    public void ReduceAmount(int reduceWith)
    {
        // A request larger than the stock is ignored: amount 1 with reduceWith 3 stays 1.
        if (amount >= reduceWith)
            amount -= reduceWith;

        if (amount < 0)
            amount = 0;

        if (amount == 0)
            currentStatus = ShopItemStatus.OutOfStock;
    }
}
