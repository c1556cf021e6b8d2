// Stand-in for Unity IAP's UnityEngine.Purchasing (billing service): configuration builder,
// store listener/controller, products and the Apple/Google extension points, with only the
// members that src/ calls.
//
// Behaviour of the stand-in store:
// - UnityPurchasing.Initialize(listener, builder) always succeeds, synchronously: it calls
//   listener.OnInitialized with a controller holding one Product per distinct AddProduct id, in
//   the order they were added (a repeated id keeps the first definition). products.all and
//   products.WithID(id) work on that list; WithID gives null for an unknown id.
// - Prices: the stand-in store has no real prices. Every product's metadata has
//   localizedPriceString "" (empty, never null), isoCurrencyCode "" and localizedPrice 0. Store.cs
//   only shows a price when it is not empty, so the buttons keep their designed text.
// - storeSpecificId is the id given for GooglePlay.Name in the product's IDs, else the product id.
// - controller.InitiatePurchase(product) answers UNPAID: listener.OnPurchaseFailed(product,
//   PurchaseFailureReason.PaymentDeclined); ProductUnavailable for null or a product this
//   controller does not hold. Only when UnityPurchasing.ApprovePurchases is true (ONLY TESTS SET
//   THIS; default false, nothing in the game sets it) is the purchase approved: the product gets
//   a Google Play style receipt and listener.ProcessPurchase is called. The result (Complete or
//   Pending) is not acted on.
// - Receipt shape (what IAPManager.GetReceipt/GetSignature and CrossPlatformValidator read):
//     {"Store":"GooglePlay","TransactionID":"<id>","Payload":"<payload>"}
//   where <payload> is a JSON string {"json":"<purchase data>","signature":"<opaque>"} and
//   <purchase data> is a JSON string {"orderId":"<id>","packageName":Application.identifier,
//   "productId":storeSpecificId,"purchaseTime":<unix ms>,"purchaseState":0,"purchaseToken":"..."}.
//   <id> is a generated transaction id; the signature is opaque base64 (SHA-256 of the purchase
//   data) that nothing verifies.
// - IAppleExtensions.RestoreTransactions(callback) calls callback(true) at once: nothing to restore.
//   GetExtension<T>() gives that object for IAppleExtensions, null for any other extension.
// - builder.Configure<IGooglePlayConfiguration>().SetPublicKey(key) only stores the key.
// All callbacks run synchronously on the calling thread.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined,
        ProductUnavailable,
        Unknown
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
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
        private static StandardPurchasingModule instance;

        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            if (instance == null)
            {
                instance = new StandardPurchasingModule();
            }
            return instance;
        }
    }

    /// <summary>Store-specific ids of one product: store name -> id in that store.</summary>
    public class IDs : IEnumerable<KeyValuePair<string, string>>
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
            string id;
            return byStore.TryGetValue(store, out id) ? id : null;
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return byStore.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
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
        public string PublicKey { get; private set; }

        public void SetPublicKey(string key)
        {
            PublicKey = key;
        }
    }

    public class ConfigurationBuilder
    {
        private readonly List<ProductDefinition> products = new List<ProductDefinition>();
        private readonly GooglePlayConfiguration googlePlay = new GooglePlayConfiguration();

        private ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        internal List<ProductDefinition> Products
        {
            get { return products; }
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            foreach (ProductDefinition existing in products)
            {
                if (existing.id == id)
                {
                    return this;
                }
            }
            string storeId = storeIDs == null ? null : storeIDs.ForStore(GooglePlay.Name);
            products.Add(new ProductDefinition(id, storeId ?? id, type));
            return this;
        }

        public T Configure<T>() where T : IStoreConfiguration
        {
            if (googlePlay is T)
            {
                return (T)(object)googlePlay;
            }
            throw new NotSupportedException("The IAP stand-in has no store configuration " + typeof(T).Name);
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
            if (this is T)
            {
                return (T)(object)this;
            }
            return default(T);
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            if (callback != null)
            {
                callback(true);
            }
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
            if (product == null || Array.IndexOf(products.all, product) < 0)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                return;
            }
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
            string transactionId = "GPA.STANDIN-" + Guid.NewGuid().ToString("N");
            string purchaseToken = Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N");
            long purchaseTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

            var purchase = new Dictionary<string, object>
            {
                { "orderId", transactionId },
                { "packageName", Application.identifier },
                { "productId", product.definition.storeSpecificId },
                { "purchaseTime", purchaseTime },
                { "purchaseState", 0 },
                { "purchaseToken", purchaseToken }
            };
            string purchaseJson = MiniJson.JsonEncode(purchase);
            string signature;
            using (SHA256 sha = SHA256.Create())
            {
                signature = Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(purchaseJson)));
            }

            var payload = new Dictionary<string, object>
            {
                { "json", purchaseJson },
                { "signature", signature }
            };
            var wrapper = new Dictionary<string, object>
            {
                { "Store", GooglePlay.Name },
                { "TransactionID", transactionId },
                { "Payload", MiniJson.JsonEncode(payload) }
            };
            return MiniJson.JsonEncode(wrapper);
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Only tests set this. False (the default): every purchase is declined with
        /// PurchaseFailureReason.PaymentDeclined. True: purchases are approved with a stand-in
        /// Google Play receipt and passed to ProcessPurchase.
        /// </summary>
        public static bool ApprovePurchases = false;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var products = new Product[builder.Products.Count];
            for (int i = 0; i < products.Length; i++)
            {
                products[i] = new Product(builder.Products[i]);
            }
            var controller = new StandInStoreController(listener, new ProductCollection(products));
            listener.OnInitialized(controller, new StandInExtensions());
        }
    }
}
