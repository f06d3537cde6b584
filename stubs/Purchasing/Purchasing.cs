// Stand-in for the engine's in-app purchasing API (UnityEngine.Purchasing). There is no store here:
// it answers unpaid. A purchase fails unless a test's own call has approved its product
// (TestStore.Approve); restore, through the Apple extension, gives back only the approved products.
// With no internet (Application.internetReachability) a purchase fails and a restore reports false.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension { }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> mProducts = new List<ProductDefinition>();

        /// <summary>
        /// The modules are ignored in this stub; Unity's builder takes its store setup from them.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            mProducts.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
        public string id { get; }
        public ProductType type { get; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; } = "";
    }

    public class Product
    {
        internal Product(ProductDefinition definition) { this.definition = definition; }
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        /// <summary>
        /// Always true in this stub; in Unity it is true only for products the store reports as
        /// available.
        /// </summary>
        public bool availableToPurchase => true;
    }

    public class ProductCollection
    {
        readonly Product[] mProducts;
        internal ProductCollection(IEnumerable<Product> products) { mProducts = products.ToArray(); }
        public Product[] all => mProducts;
        public Product WithID(string id) => mProducts.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
        public Product purchasedProduct { get; }
    }

    // Stand-in only: what a test's own call lets the store pay for. Player.Reset clears it.
    public static class TestStore
    {
        static readonly HashSet<string> sApproved = new HashSet<string>();

        public static void Approve(string productId) => sApproved.Add(productId);

        internal static bool IsApproved(string productId) => sApproved.Contains(productId);

        internal static void Reset() => sApproved.Clear();
    }

    public static class UnityPurchasing
    {
        // Products come from the builder; the listener hears at once that the store is ready.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // OnInitializeFailed is never called in this stub; Unity reports failures such as
            // PurchasingUnavailable through it.
            var store = new Store(listener, builder.mProducts.Select(d => new Product(d)));
            listener.OnInitialized(store, store);
        }
    }

    class Store : IStoreController, IExtensionProvider, IAppleExtensions
    {
        readonly IStoreListener mListener;

        internal Store(IStoreListener listener, IEnumerable<Product> products)
        {
            mListener = listener;
            this.products = new ProductCollection(products);
        }

        public ProductCollection products { get; }

        static bool Online => Application.internetReachability != NetworkReachability.NotReachable;

        public void InitiatePurchase(Product product)
        {
            // The result of ProcessPurchase is ignored here, so Pending changes nothing; in Unity
            // a Pending purchase stays open until ConfirmPendingPurchase.
            if (!Online) mListener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
            else if (!TestStore.IsApproved(product.definition.id)) mListener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            else mListener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public T GetExtension<T>() where T : IStoreExtension => this is T extension ? extension : default;

        // Each approved product is delivered again, then the callback hears whether the store was reached.
        public void RestoreTransactions(Action<bool> callback)
        {
            if (Online)
            {
                foreach (Product product in products.all.Where(p => TestStore.IsApproved(p.definition.id)))
                {
                    mListener.ProcessPurchase(new PurchaseEventArgs(product));
                }
            }
            callback(Online);
        }
    }
}
