using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A store item bought with coins. ItemID is one-based: item N is VirtualItems[N - 1].
/// </summary>
[System.Serializable]
public class VirtualItem
{
    public int ItemID;
    public string Name;
    public int Price;
    public Sprite Icon;
    public Button ItemButton;
}

/// <summary>
/// A store item sold for real money; its price is the store's text.
/// </summary>
[System.Serializable]
public class CurrencyItem
{
    public int ItemID;
    public string Name;
    public string Price;
    public Sprite Icon;
    public Button ItemButton;
}
