using UnityEngine;

/// <summary>
/// An amount of money: a price in the shop, or the wallet of the inventory.
/// </summary>
[System.Serializable]
public class Currency
{
    public int amount;

    /// <summary>
    /// The text shown on price labels.
    /// </summary>
    public override string ToString()
    {
        return amount.ToString();
    }
}
