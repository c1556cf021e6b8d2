// Stand-in for Unity IAP's UnityEngine.Purchasing (billing service), with only the members src/ calls.
// Billing answers unpaid: every purchase fails with PaymentDeclined unless a test's own call sets
// UnityPurchasing.ApprovePurchases; then the product gets a Google Play style receipt (opaque
// signature) and ProcessPurchase is called.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public enum InitializationFailureReason
    {
    }

    /// <summary>Store names used as keys in IDs.</summary>
    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public static class MacAppStore
    {
        public const string Name = "MacAppStore";
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    /// <summary>Store-specific ids of one product: store name -> id in that store.</summary>
    public class IDs : IEnumerable
    {
        private readonly Dictionary<string, string> byStore = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores)
            {
                byStore[store] = id;
            }
        }

        internal string ForStore(string store)
        {
            return byStore[store];
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return byStore.GetEnumerator();
        }
    }

    public interface IStoreConfiguration
    {
    }

    public interface IGooglePlayConfiguration : IStoreConfiguration
    {
        void SetPublicKey(string key);
    }

    internal class GooglePlayConfiguration : IGooglePlayConfiguration
    {
        public void SetPublicKey(string key)
        {
        }
    }

    public class ConfigurationBuilder
    {
        private readonly List<ProductDefinition> products = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        internal List<ProductDefinition> Products
        {
            get { return products; }
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // Only the GooglePlay id is read in this stub, and a product without one throws
            // KeyNotFoundException. Unity IAP instead picks the id for the active store and falls
            // back to the product id.
            products.Add(new ProductDefinition(id, storeIDs.ForStore(GooglePlay.Name), type));
            return this;
        }

        public T Configure<T>() where T : IStoreConfiguration
        {
            // Any T gets a GooglePlayConfiguration in this stub, and a T that type does not
            // implement throws InvalidCastException. Unity IAP returns the configuration of the
            // store in use.
            return (T)(object)new GooglePlayConfiguration();
        }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
        }

        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }
    }

    public class ProductMetadata
    {
        internal ProductMetadata()
        {
            localizedPriceString = string.Empty;
            isoCurrencyCode = string.Empty;
            // The price fields stay empty and zero in this stub, unlike Unity IAP, which fills
            // them from the store.
            localizedPrice = 0m;
        }

        public string localizedPriceString { get; private set; }
        public string isoCurrencyCode { get; private set; }
        public decimal localizedPrice { get; private set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata();
            availableToPurchase = true;
        }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; private set; }

        /// <summary>Null until an approved purchase; then the Google Play style receipt.</summary>
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        private readonly Product[] products;

        internal ProductCollection(Product[] products)
        {
            this.products = products;
        }

        public Product[] all
        {
            get { return products; }
        }

        public Product WithID(string id)
        {
            foreach (Product p in products)
            {
                if (p.definition.id == id)
                {
                    return p;
                }
            }
            return null;
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    internal class StandInExtensions : IExtensionProvider, IAppleExtensions
    {
        public T GetExtension<T>() where T : IStoreExtension
        {
            return (T)(object)this;
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            // This stub reports success at once without restoring anything. Unity IAP asks the App
            // Store first and replays restored purchases through ProcessPurchase.
            callback(true);
        }
    }

    internal class StandInStoreController : IStoreController
    {
        private readonly IStoreListener listener;

        internal StandInStoreController(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public ProductCollection products { get; private set; }

        public void InitiatePurchase(Product product)
        {
            if (!UnityPurchasing.ApprovePurchases)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            product.receipt = MakeReceipt(product);
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        private static string MakeReceipt(Product product)
        {
            var purchase = new Dictionary<string, object>
            {
                { "orderId", "GPA.STANDIN-" + Guid.NewGuid().ToString("N") },
                { "packageName", Application.identifier },
                { "productId", product.definition.storeSpecificId }
            };
            var payload = new Dictionary<string, object>
            {
                { "json", MiniJson.JsonEncode(purchase) },
                { "signature", "STANDIN-SIGNATURE" }
            };
            var wrapper = new Dictionary<string, object>
            {
                { "Store", GooglePlay.Name },
                { "Payload", MiniJson.JsonEncode(payload) }
            };
            return MiniJson.JsonEncode(wrapper);
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>Only tests set this; while it is false every purchase is declined.</summary>
        public static bool ApprovePurchases = false;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var products = new Product[builder.Products.Count];
            for (int i = 0; i < products.Length; i++)
            {
                products[i] = new Product(builder.Products[i]);
            }
            var controller = new StandInStoreController(listener, new ProductCollection(products));
            // OnInitialized runs synchronously inside Initialize in this stub, and purchases
            // answer synchronously too. Unity IAP reports both later, after the store responds.
            listener.OnInitialized(controller, new StandInExtensions());
        }
    }
}
