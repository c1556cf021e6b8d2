// Stand-in for Unity IAP's UnityEngine.Purchasing.Security (receipt validation): the
// CrossPlatformValidator, the receipt it returns and its exceptions. It reads the Google Play style
// receipt the stand-in store writes (Purchasing.cs) and refuses one that does not parse or names
// another app; it verifies no signature and never decodes the tangle data.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing.Security
{
    public class IAPSecurityException : Exception
    {
        public IAPSecurityException()
        {
        }

        public IAPSecurityException(string message) : base(message)
        {
        }
    }

    public class InvalidReceiptDataException : IAPSecurityException
    {
        public InvalidReceiptDataException()
        {
        }

        public InvalidReceiptDataException(string message) : base(message)
        {
        }
    }

    public interface IPurchaseReceipt
    {
        string productID { get; }
        string transactionID { get; }
    }

    public class GooglePlayReceipt : IPurchaseReceipt
    {
        public GooglePlayReceipt(string productID, string transactionID)
        {
            this.productID = productID;
            this.transactionID = transactionID;
        }

        public string productID { get; private set; }
        /// <summary>The orderId of the purchase data.</summary>
        public string transactionID { get; private set; }
    }

    public class CrossPlatformValidator
    {
        private readonly string appId;

        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
            appId = appBundleId;
        }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            // The Store field is never read in this stub, so every receipt is parsed as a Google
            // Play one, unlike Unity IAP's validator, which also handles Apple receipts.
            var wrapper = MiniJson.JsonDecode(unityIAPReceipt) as Dictionary<string, object>;
            if (wrapper == null)
            {
                throw new InvalidReceiptDataException("receipt is not a JSON object");
            }
            var payload = MiniJson.JsonDecode(GetString(wrapper, "Payload")) as Dictionary<string, object>;
            if (payload == null)
            {
                throw new InvalidReceiptDataException("Payload is not a JSON object");
            }
            var purchase = MiniJson.JsonDecode(GetString(payload, "json")) as Dictionary<string, object>;
            if (purchase == null)
            {
                throw new InvalidReceiptDataException("purchase data is not a JSON object");
            }

            string packageName = GetString(purchase, "packageName");
            if (packageName != appId)
            {
                throw new IAPSecurityException("receipt is for " + packageName + ", not " + appId);
            }

            var receipt = new GooglePlayReceipt(GetString(purchase, "productId"), GetString(purchase, "orderId"));
            return new IPurchaseReceipt[] { receipt };
        }

        private static string GetString(Dictionary<string, object> obj, string key)
        {
            object value;
            if (!obj.TryGetValue(key, out value) || !(value is string))
            {
                throw new InvalidReceiptDataException("receipt has no string " + key);
            }
            return (string)value;
        }
    }
}
