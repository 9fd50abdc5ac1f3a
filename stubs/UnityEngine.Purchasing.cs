// Stand-in for Unity IAP (UnityEngine.Purchasing): no store catalogue and no payments; a purchase is
// declined on a later frame unless a test has set UnityPurchasing.AcceptPayments.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule
    {
    }
}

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
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public static class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> _ids = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (var store in stores)
                _ids[store] = id;
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return _ids.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        public string id { get; private set; }
        public ProductType type { get; private set; }
    }

    public class ProductMetadata
    {
        /// <summary>
        /// Always empty in this stub, unlike Unity, which fills it from the store catalogue.
        /// </summary>
        public string localizedPriceString { get; private set; } = "";
    }

    public class Product
    {
        public Product(ProductDefinition definition)
        {
            this.definition = definition;
        }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
    }

    public class ProductCollection
    {
        public ProductCollection(Product[] all)
        {
            this.all = all;
        }

        public Product[] all { get; private set; }

        public Product WithID(string id)
        {
            foreach (var product in all)
            {
                if (product.definition.id == id)
                    return product;
            }
            return null;
        }
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> Products = new List<Product>();

        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            // The module is ignored in this stub; Unity builds its configuration from it.
            return new ConfigurationBuilder();
        }

        /// <summary>
        /// The store IDs are ignored here, so a product keeps its own id on every store; Unity maps
        /// them per store.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            Products.Add(new Product(new ProductDefinition(id, type)));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static bool AcceptPayments;

        static UnityPurchasing()
        {
            Engine.Resetting += () => AcceptPayments = false;
        }

        /// <summary>
        /// Initialization here always succeeds on the next frame, and OnInitializeFailed is never
        /// called.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var controller = new StoreController(listener, new ProductCollection(builder.Products.ToArray()));
            Debug.Log("UnityPurchasing: initializing with " + controller.products.all.Length + " products");
            Engine.Later(() => listener.OnInitialized(controller, new ExtensionProvider()));
        }

        class ExtensionProvider : IExtensionProvider
        {
        }

        class StoreController : IStoreController
        {
            readonly IStoreListener _listener;

            public StoreController(IStoreListener listener, ProductCollection products)
            {
                _listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; private set; }

            /// <summary>
            /// Payment is fixed by AcceptPayments at this call. A Pending result from
            /// ProcessPurchase is ignored here, whereas Unity keeps that purchase pending until it
            /// is confirmed.
            /// </summary>
            public void InitiatePurchase(string productId)
            {
                var product = products.WithID(productId);
                bool paid = AcceptPayments;
                Debug.Log("UnityPurchasing: purchase of " + productId + " initiated");
                Engine.Later(() =>
                {
                    if (product == null)
                    {
                        Debug.Log("UnityPurchasing: " + productId + " is not a product");
                        _listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable);
                    }
                    else if (paid)
                    {
                        Debug.Log("UnityPurchasing: " + productId + " paid");
                        _listener.ProcessPurchase(new PurchaseEventArgs(product));
                    }
                    else
                    {
                        Debug.Log("UnityPurchasing: " + productId + " declined, no payment is taken");
                        _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    }
                });
            }
        }
    }
}
