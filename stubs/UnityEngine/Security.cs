// Stand-in for Unity IAP receipt validation (UnityEngine.Purchasing.Security): accepts only the receipts that the store stand-in issued for this app.
using System;

namespace UnityEngine.Purchasing.Security
{
    public interface IPurchaseReceipt
    {
        string transactionID { get; }
        string productID { get; }
        DateTime purchaseDate { get; }
    }

    internal sealed class Receipt : IPurchaseReceipt
    {
        public Receipt(string transactionID, string productID, DateTime purchaseDate, string appId)
        {
            this.transactionID = transactionID; this.productID = productID; this.purchaseDate = purchaseDate; this.appId = appId;
        }
        public string transactionID { get; }
        public string productID { get; }
        public DateTime purchaseDate { get; }
        public string appId { get; }
    }

    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message) { }
    }

    public class CrossPlatformValidator
    {
        readonly string bundleId;
        /// <summary>
        /// Both key arguments are ignored in this stub, unlike Unity, which uses them to check
        /// receipt signatures.
        /// </summary>
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) { bundleId = appBundleId; }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            if (unityIAPReceipt != null && UnityPurchasing.issued.TryGetValue(unityIAPReceipt, out var r) && r.appId == bundleId) return new IPurchaseReceipt[] { r };
            throw new IAPSecurityException("Receipt was not issued by the store for " + bundleId);
        }
    }
}
