/*
 * Registers every product in inappsIds with Unity IAP at Start and keeps the controller that the
 * store returns in OnInitialized. BuyInapp turns an index into a product id and asks that
 * controller to start the purchase, so initialization must have finished first. Each purchase the
 * store processes raises onPurchasedComplete and is then reported complete. Awake sets the static
 * Instance and keeps the object across loads.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchases, kept across scene loads. The product ids come from the scene and BuyInapp takes an
/// index into them; a completed purchase raises onPurchasedComplete for the screen that listens.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
    public static Purchaser Instance;
    public static event Action onPurchasedComplete;

    public InappsIds[] inappsIds;
    private IStoreController storeController;

    void Awake()
    {
        // The last Purchaser to wake becomes Instance; an earlier one is not destroyed here.
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (InappsIds inapp in inappsIds)
        {
            // isConsumable picks the product type: true means Consumable, false means
            // NonConsumable.
            builder.AddProduct(inapp.Id, inapp.isConsumable ? ProductType.Consumable : ProductType.NonConsumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyInapp(int index)
    {
        // The index is zero-based, so index 0 buys inappsIds[0].Id. storeController stays null
        // until OnInitialized runs.
        storeController.InitiatePurchase(inappsIds[index].Id);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Store initialization failed: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        if (onPurchasedComplete != null)
        {
            // The event carries no product id, so a listener cannot tell which item was bought.
            onPurchasedComplete();
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("Purchase failed: " + product.definition.id + ", " + failureReason);
    }
}
