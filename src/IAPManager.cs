/*
 * Sets up Unity IAP with six consumable products and handles the store's callbacks. Start calls
 * InitializePurchasing, which registers the product IDs held in the d fields and passes this
 * object to UnityPurchasing.Initialize as the listener. OnInitialized then stores the controller
 * and extensions in static fields, and IsInitialized checks those fields. BuyProductID starts a
 * purchase only once both fields are set. ProcessPurchase logs which product was bought, then
 * switches the donate screen's text if a donate component is on the main camera.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : Singleton<IAPManager>, IStoreListener
{


  /// <summary>
  /// Static, so every IAPManager instance shares one store connection, and Start skips
  /// initialization when it is already set.
  /// </summary>
  private static IStoreController m_StoreController;
  private static IExtensionProvider m_StoreExtensionProvider;
  /// <summary>
  /// These product IDs are registered with the store and matched in ProcessPurchase. They are
  /// public, so they can be changed per instance, while donate passes the default strings, so the
  /// two must agree.
  /// </summary>
  public string d1 = "d1";
  public string d2 = "d2";
  public string d5 = "d5";
  public string d10 = "d10";
  public string d20 = "d20";
  public string d100 = "d100";

  void Start()
  {
    print("start");
    if (m_StoreController == null)
    {
      InitializePurchasing();
    }
  }

  public void InitializePurchasing()
  {

    // Stops a second registration once the callback has filled both static fields.
    if (IsInitialized())
    {
      return;
    }

    var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

    builder.AddProduct(d1, ProductType.Consumable);
    builder.AddProduct(d2, ProductType.Consumable);
    builder.AddProduct(d5, ProductType.Consumable);
    builder.AddProduct(d10, ProductType.Consumable);
    builder.AddProduct(d20, ProductType.Consumable);
    builder.AddProduct(d100, ProductType.Consumable);

    UnityPurchasing.Initialize(this, builder);
  }


  public bool IsInitialized()
  {

    return m_StoreController != null && m_StoreExtensionProvider != null;
  }



  public void BuyProductID(string productId)
  {

    if (IsInitialized())
    {
      Product product = m_StoreController.products.WithID(productId);

      // WithID gives null for an ID that is not in the configuration, and a product that is not
      // available to purchase is handled the same way: it is only logged.
      if (product != null && product.availableToPurchase)
      {

        m_StoreController.InitiatePurchase(product);
      }
      else
      {
        Debug.Log("product not found");
      }
    }
    else
    {
      Debug.Log("buy failed. not initialized.");
    }
  }



  public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
  {

    Debug.Log("OnInitialized");
    m_StoreController = controller;
    m_StoreExtensionProvider = extensions;
  }

  public void OnInitializeFailed(InitializationFailureReason error)
  {

    Debug.Log("OnInitializeFailed");

  }

  /// <summary>
  /// The store calls this for each successful purchase. The ID match is ordinal, so case must match
  /// exactly.
  /// </summary>
  public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
  {

    if (String.Equals(args.purchasedProduct.definition.id, d1, StringComparison.Ordinal))
    {
      Debug.Log("d1 purchased");
    }
    else if (String.Equals(args.purchasedProduct.definition.id, d2, StringComparison.Ordinal))
    {
      Debug.Log("d2 purchased");
    }
    else if (String.Equals(args.purchasedProduct.definition.id, d5, StringComparison.Ordinal))
    {
      Debug.Log("d5 purchased");
    }
    else if (String.Equals(args.purchasedProduct.definition.id, d10, StringComparison.Ordinal))
    {
      Debug.Log("d10 purchased");
    }
    else if (String.Equals(args.purchasedProduct.definition.id, d20, StringComparison.Ordinal))
    {
      Debug.Log("d20 purchased");
    }
    else if (String.Equals(args.purchasedProduct.definition.id, d100, StringComparison.Ordinal))
    {
      Debug.Log("d100 purchased");
    }

    else
    {
      Debug.Log("unrecognized product");
    }

    // The text change happens only when a donate component is on the main camera. On other screens
    // it is skipped.
    if (Camera.main.GetComponent<donate>() != null)
    {

        Camera.main.GetComponent<donate>().changeText();

    }

    // Returning Complete tells Unity IAP the purchase is fully processed, and this happens for
    // recognized and unrecognized IDs alike.
    return PurchaseProcessingResult.Complete;
  }

  public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
  {

    // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
    // this reason with the user to guide their troubleshooting actions.
    Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
      product.definition.storeSpecificId, failureReason));

  }

}
