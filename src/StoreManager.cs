using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Coin store: virtual items are bought with coins; currency items only refresh the coin display.
/// </summary>
public class StoreManager : MonoBehaviour
{

    /// <summary>
    /// These Arrays containts the item data 
    /// fill them appropriately 
    /// </summary>
    public VirtualItem[] VirtualItems;
    public CurrencyItem[] CurrencyItems;
    public GameObject[] MessageDialogue;
    public Text Coins;

    // Use this for initialization
    void Start()
    {
        InitializeStore();

        UpdateCoins();
    }

    /// <summary>
    /// Method to set the data from arrays to the 
    /// different store items in the UI 
    /// </summary>
    private void InitializeStore()
    {
        for (int i = 0; i < VirtualItems.Length; i++)
        {
            VirtualItems[i].ItemButton.transform.Find("Name").GetComponent<Text>().text = VirtualItems[i].Name;
            VirtualItems[i].ItemButton.transform.Find("Price").GetComponent<Text>().text = VirtualItems[i].Price.ToString();
            VirtualItems[i].ItemButton.transform.Find("Icon").GetComponent<Image>().sprite = VirtualItems[i].Icon;

            // The id is copied to a local so each listener keeps its own value instead of the loop
            // variable.
            int item_id = VirtualItems[i].ItemID;

            VirtualItems[i].ItemButton.onClick.AddListener(() =>
            {
                PurchaseVirtualItem(item_id);

            });

        }

        for (int i = 0; i < CurrencyItems.Length; i++)
        {
            CurrencyItems[i].ItemButton.transform.Find("Name").GetComponent<Text>().text = CurrencyItems[i].Name;
            CurrencyItems[i].ItemButton.transform.Find("Price").GetComponent<Text>().text = CurrencyItems[i].Price;
            CurrencyItems[i].ItemButton.transform.Find("Icon").GetComponent<Image>().sprite = CurrencyItems[i].Icon;

            int item_id = CurrencyItems[i].ItemID;

            CurrencyItems[i].ItemButton.onClick.AddListener(() =>
            {
                PurchaseInAppItem(item_id);

            });
        }

    }

    /// <summary>
    /// Method to Purchase a ingame item using currency
    /// </summary>
    /// <param name="id">Identifier of the item to be purchased.</param>
    public void PurchaseVirtualItem(int id)
    {

        if (CoinsCheck(VirtualItems[id - 1].Price))
        {
            Preferences.Instance.Coins -= VirtualItems[id - 1].Price;
            // MessageDialogue[0] is the success message and [1] the not-enough-coins message.
            MessageDialogue[0].SetActive(true);
            UpdateCoins();
        }
        else
        {
            MessageDialogue[1].SetActive(true);

        }
    }

    /// <summary>
    /// Method to Purchase a in-app item using actual currency of the device 
    /// Not Required for this version
    /// </summary>
    /// <param name="id">Identifier of the item to be purchased.</param>
    public void PurchaseInAppItem(int id)
    {
        UpdateCoins();
    }

    bool CoinsCheck(int amount)
    {
        if (Preferences.Instance.Coins >= amount)
        {
            return true;
        }
        return false;
    }

    void UpdateCoins()
    {
        Coins.text = Preferences.Instance.Coins.ToString();
    }
}
