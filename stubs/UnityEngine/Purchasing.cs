// Stand-in for the Unity IAP store (UnityEngine.Purchasing): initialises with the products the builder lists; a purchase answers unpaid
// (OnPurchaseFailed, UserCancelled) unless a test's own call UnityPurchasing.SetPaid(true) makes it paid, when it issues a receipt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine.Purchasing.Security;

namespace UnityEngine.Purchasing
{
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
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum PurchaseProcessingResult { Complete, Pending }

    public static class AppleAppStore { public const string Name = "AppleAppStore"; }
    public static class GooglePlay { public const string Name = "GooglePlay"; }

    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> byStore = new Dictionary<string, string>();
        public void Add(string id, params string[] stores) { foreach (var s in stores) byStore[s] = id; }
        internal string For(string store) => byStore.TryGetValue(store, out var id) ? id : null;
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() => byStore.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // The ProductType argument is dropped in this stub, unlike Unity, whose product
            // definitions keep the type given to AddProduct.
            products.Add(new ProductDefinition(id, storeIDs?.For(UnityPurchasing.StoreName) ?? id));
            return this;
        }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, string storeSpecificId) { this.id = id; this.storeSpecificId = storeSpecificId; }
        public string id { get; }
        public string storeSpecificId { get; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition) { this.definition = definition; }
        public ProductDefinition definition { get; }
        /// <summary>
        /// Always true in this stub, unlike Unity, where the value reflects what the store reported
        /// for the product.
        /// </summary>
        public bool availableToPurchase => true;
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        internal ProductCollection(Product[] all) { this.all = all; }
        public Product[] all { get; }
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
        public Product purchasedProduct { get; }
    }

    public abstract class UnityPurchasing
    {
        static bool paid;
        internal static readonly Dictionary<string, Receipt> issued = new Dictionary<string, Receipt>();
        internal static string StoreName => Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer ? AppleAppStore.Name : GooglePlay.Name;

        public static void SetPaid(bool value) => paid = value;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.products.Count == 0) { listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable); return; }
            var store = new Store(listener, new ProductCollection(builder.products.Select(d => new Product(d)).ToArray()));
            // The listener is answered at once, inside Initialize, unlike Unity, which calls it
            // back later once the store has replied.
            listener.OnInitialized(store, store);
        }

        sealed class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;
            public Store(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }
            public ProductCollection products { get; }

            public void InitiatePurchase(Product product)
            {
                if (product == null || !products.all.Contains(product)) { listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable); return; }
                if (!paid) { listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled); return; }
                var r = new Receipt(Guid.NewGuid().ToString("N"), product.definition.id, DateTime.UtcNow, Application.identifier);
                product.receipt = JsonSerializer.Serialize(new { Store = StoreName, TransactionID = r.transactionID, ProductID = r.productID, PurchaseDate = r.purchaseDate, AppId = r.appId });
                issued[product.receipt] = r;
                // The PurchaseProcessingResult returned by the listener is ignored here, unlike
                // Unity, where Pending keeps the transaction open to be delivered again.
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }

            public T GetExtension<T>() where T : IStoreExtension => this is T t ? t : default;
            /// <summary>
            /// Reports success at once without contacting any store, unlike Unity's App Store
            /// restore.
            /// </summary>
            public void RestoreTransactions(Action<bool> callback) => callback(true);
        }
    }
}
