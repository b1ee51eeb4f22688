// Stand-in for Unity IAP: initializes with the configured products (prices from catalog.json beside it); a purchase answers unpaid unless a test called StandInStore.AnswerPaidOnce.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }
    public enum AndroidStore { NotSpecified, GooglePlay }
    /// <summary>
    /// This enum has only Complete; Unity IAP also has Pending, which leaves a purchase open until
    /// ConfirmPendingPurchase is called.
    /// </summary>
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { ProductUnavailable, PaymentDeclined }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }
    public interface IStoreController { ProductCollection products { get; } void InitiatePurchase(Product product); }
    public interface IStoreExtension { }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IAppleExtensions : IStoreExtension { void RegisterPurchaseDeferredListener(Action<Product> callback); }
    public interface IStoreConfiguration { }
    public interface IGooglePlayConfiguration : IStoreConfiguration { void SetPublicKey(string key); }

    public class ProductDefinition
    {
        public string id { get; }
        public ProductType type { get; }
        public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
    }

    public class ProductMetadata
    {
        public string localizedTitle { get; internal set; } = "";
        public string localizedDescription { get; internal set; } = "";
        public string isoCurrencyCode { get; internal set; } = "";
        public decimal localizedPrice { get; internal set; }
        public string localizedPriceString { get; internal set; } = "";
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        public bool availableToPurchase { get; internal set; }
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }
        public Product(ProductDefinition definition) { this.definition = definition; }
    }

    public class ProductCollection
    {
        public Product[] all { get; }
        public ProductCollection(Product[] all) { this.all = all; }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
        public PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public class StandardPurchasingModule
    {
        public AndroidStore androidStore => Application.platform == RuntimePlatform.Android ? AndroidStore.GooglePlay : AndroidStore.NotSpecified;
        /// <summary>
        /// Each call makes a new module here, while Unity IAP hands back one shared instance.
        /// </summary>
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder : IGooglePlayConfiguration
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        public string googlePlayPublicKey { get; private set; }

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
        public T Configure<T>() where T : IStoreConfiguration { return (T)(object)this; }
        public void SetPublicKey(string key) { googlePlayPublicKey = key; }
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.RemoveAll(p => p.id == id);
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        // The store answers on the next frame, as the real one answers later.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new StandInStore(listener, builder.products);
            Engine.RunNextFrame(() =>
            {
                if (store.products.all.Any(p => p.availableToPurchase)) listener.OnInitialized(store, store);
                else listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
            });
        }
    }

    public class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        static int paidAnswers;
        static int transactions;
        // Only a test makes the store answer paid: the next purchase is paid, then purchases are unpaid again.
        public static void AnswerPaidOnce() { paidAnswers++; }

        readonly IStoreListener listener;
        Action<Product> deferredListener;
        public ProductCollection products { get; }

        internal StandInStore(IStoreListener listener, List<ProductDefinition> definitions)
        {
            this.listener = listener;
            Dictionary<string, JsonElement> catalog = Catalog(out string currency, out string symbol);
            products = new ProductCollection(definitions.Select(d =>
            {
                var p = new Product(d);
                if (catalog.TryGetValue(d.id, out JsonElement e))
                {
                    decimal price = e.GetProperty("price").GetDecimal();
                    p.availableToPurchase = true;
                    p.metadata.localizedTitle = e.GetProperty("title").GetString();
                    p.metadata.localizedDescription = e.GetProperty("description").GetString();
                    p.metadata.isoCurrencyCode = currency;
                    p.metadata.localizedPrice = price;
                    p.metadata.localizedPriceString = symbol + price.ToString("0.00", CultureInfo.InvariantCulture);
                }
                return p;
            }).ToArray());
        }

        static Dictionary<string, JsonElement> Catalog(out string currency, out string symbol)
        {
            string path = Path.Combine(AppContext.BaseDirectory, "UnityEngine.Purchasing", "catalog.json");
            currency = symbol = "";
            if (!File.Exists(path)) { Debug.LogError("IAP catalogue missing: " + path); return new Dictionary<string, JsonElement>(); }
            JsonElement root = JsonDocument.Parse(File.ReadAllText(path)).RootElement;
            currency = root.GetProperty("currency").GetString();
            symbol = root.GetProperty("symbol").GetString();
            return root.GetProperty("products").EnumerateArray().ToDictionary(e => e.GetProperty("id").GetString());
        }

        public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }
        /// <summary>
        /// The callback is kept but never called here; on Apple platforms Unity IAP calls it when a
        /// purchase is deferred, as one awaiting Ask to Buy approval is.
        /// </summary>
        public void RegisterPurchaseDeferredListener(Action<Product> callback) { deferredListener = callback; }

        public void InitiatePurchase(Product product)
        {
            Engine.RunNextFrame(() =>
            {
                if (product == null || !product.availableToPurchase) listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                else if (paidAnswers > 0)
                {
                    paidAnswers--;
                    product.transactionID = "standin." + (++transactions);
                    // The receipt has Unity IAP's Store, TransactionID and Payload shape but an
                    // empty Payload, where Unity IAP puts the store's own receipt data.
                    product.receipt = "{\"Store\":\"StandInStore\",\"TransactionID\":\"" + product.transactionID + "\",\"Payload\":\"\"}";
                    // Whatever ProcessPurchase returns is ignored here, so nothing is left pending
                    // as it would be in Unity IAP.
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
                else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            });
        }
    }
}
