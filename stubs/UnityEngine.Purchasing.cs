// Stand-in for Unity IAP, a billing service, not the service: only the members that src/ calls.
// Initialize answers at once with a store of the products added. Every purchase answers unpaid
// (payment declined) unless a test's own call sets UnityPurchasing.Paid.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
  /// <summary>
  /// Initialize calls OnInitialized before returning, and each purchase goes straight to
  /// ProcessPurchase or OnPurchaseFailed by UnityPurchasing.Paid; the failure enums hold one member
  /// or none, unlike Unity IAP's, which list several reasons.
  /// </summary>
  public enum ProductType { Consumable }
  public enum InitializationFailureReason { }
  public enum PurchaseFailureReason { PaymentDeclined }
  public enum PurchaseProcessingResult { Complete }

  public interface IExtensionProvider { }

  public interface IStoreController
  {
    ProductCollection products { get; }
    void InitiatePurchase(Product product);
  }

  public interface IStoreListener
  {
    void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    void OnInitializeFailed(InitializationFailureReason error);
    PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
    void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
  }

  public class ProductDefinition
  {
    public string id;
    public string storeSpecificId;
  }

  public class Product
  {
    public ProductDefinition definition;
    public bool availableToPurchase;
  }

  public class ProductCollection : List<Product>
  {
    public Product WithID(string id) => Find(p => p.definition.id == id);
  }

  public class PurchaseEventArgs
  {
    public Product purchasedProduct;
  }

  public class StandardPurchasingModule
  {
    public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
  }

  public class ConfigurationBuilder
  {
    internal readonly ProductCollection products = new ProductCollection();

    public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

    public ConfigurationBuilder AddProduct(string id, ProductType type)
    {
      products.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id }, availableToPurchase = true });
      return this;
    }
  }

  public static class UnityPurchasing
  {
    /// <summary>Off: purchases are declined. Only a test sets it.</summary>
    public static bool Paid;

    public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
    {
      var store = new Store(listener, builder.products);
      listener.OnInitialized(store, store);
    }
  }

  class Store(IStoreListener listener, ProductCollection catalog) : IStoreController, IExtensionProvider
  {
    public ProductCollection products => catalog;

    public void InitiatePurchase(Product product)
    {
      if (UnityPurchasing.Paid)
      {
        // The returned PurchaseProcessingResult is dropped here, whereas Unity IAP keeps a
        // purchase answered with Pending open until it is confirmed.
        listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
      }
      else
      {
        listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
      }
    }
  }
}
