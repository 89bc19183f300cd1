// Stand-in for Unity IAP (UnityEngine.Purchasing): a local store with no payment behind it. Initialize makes the products
// the game added (shown at the fake store's price, $0.01 USD) and answers OnInitialized at once. Every InitiatePurchase is
// answered unpaid (OnPurchaseFailed, PaymentDeclined) unless a test has called UnityPurchasing.ApproveNextPurchase(receipt):
// then that one purchase reaches ProcessPurchase with the receipt and a new transaction id. ConfirmPendingPurchase records
// the transaction id in UnityPurchasing.ConfirmedTransactions (as does a ProcessPurchase that returns Complete). RestoreTransactions restores nothing and reports true.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// ProductType here has only Consumable, and the failure enums below hold only the reasons this
    /// stub raises; Unity IAP's ProductType also has NonConsumable and Subscription, and its
    /// failure enums list more reasons.
    /// </summary>
    public enum ProductType { Consumable }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { ProductUnavailable, PaymentDeclined }
    public enum InitializationFailureReason { NoProductsAvailable }

    public interface IPurchasingModule { }
    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ProductDefinition
    {
        public string id { get; }
        internal ProductDefinition(string id) { this.id = id; }
    }

    public class ProductMetadata
    {
        /// <summary>
        /// This price is the same for every product here, whereas Unity IAP gives the localized
        /// price that the store returned for each product.
        /// </summary>
        public string localizedPriceString => "$0.01";
        public string isoCurrencyCode => "USD";
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        /// <summary>
        /// This is always true in this stub, whereas in Unity IAP it is false for a product that
        /// the store did not make available.
        /// </summary>
        public bool availableToPurchase => true;
        public string receipt { get; internal set; }
        public string transactionID { get; internal set; }
        internal Product(ProductDefinition definition) { this.definition = definition; }
    }

    public class ProductCollection
    {
        readonly List<Product> all;
        internal ProductCollection(IEnumerable<Product> products) { all = products.ToList(); }
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> Products = new List<ProductDefinition>();
        /// <summary>
        /// The modules passed here are ignored, whereas Unity IAP builds its store from them.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            if (Products.All(p => p.id != id)) Products.Add(new ProductDefinition(id));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        static readonly Queue<string> approved = new Queue<string>();
        static readonly List<string> confirmed = new List<string>();
        static int transactions;

        // Test-only: the next purchase is approved with this receipt (each call approves one purchase).
        public static void ApproveNextPurchase(string receipt) => approved.Enqueue(receipt);
        // Test-only: a new run starts with no purchase approved.
        public static void ForgetApprovals() => approved.Clear();
        // Test-only: the transaction ids that the game confirmed with ConfirmPendingPurchase.
        public static IReadOnlyList<string> ConfirmedTransactions => confirmed;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.Products.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            Store store = new Store(listener, builder.Products.Select(d => new Product(d)));
            listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;
            public ProductCollection products { get; }
            public Store(IStoreListener listener, IEnumerable<Product> products) { this.listener = listener; this.products = new ProductCollection(products); }

            public T GetExtension<T>() where T : IStoreExtension => this is T extension ? extension : default;
            public void RestoreTransactions(Action<bool> callback) => callback?.Invoke(true);

            public void InitiatePurchase(Product product)
            {
                if (product == null || products.WithID(product.definition.id) != product)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                    return;
                }
                if (approved.Count == 0)
                {
                    Debug.Log("[IAP] " + product.definition.id + ": no payment was made");
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                product.receipt = approved.Dequeue();
                product.transactionID = "local-transaction-" + ++transactions;
                if (listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Complete) ConfirmPendingPurchase(product);
            }

            public void ConfirmPendingPurchase(Product product)
            {
                if (product?.transactionID != null && !confirmed.Contains(product.transactionID)) confirmed.Add(product.transactionID);
            }
        }
    }
}
