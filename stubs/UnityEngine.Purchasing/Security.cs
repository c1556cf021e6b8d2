// Stand-in for Unity IAP's UnityEngine.Purchasing.Security (receipt validation): the
// CrossPlatformValidator, the receipt it returns and its exceptions.
// Validate(receipt) accepts only the Google Play style receipt that the stand-in store writes
// (see Purchasing.cs):
//   {"Store":"GooglePlay","TransactionID":"...","Payload":"{\"json\":\"<purchase data>\",\"signature\":\"...\"}"}
// with <purchase data> holding orderId, packageName, productId, purchaseTime (unix ms),
// purchaseState and purchaseToken. It returns one GooglePlayReceipt. It throws
// InvalidReceiptDataException (an IAPSecurityException) when the receipt is null, does not
// parse, is not a GooglePlay receipt or lacks one of those fields (signature must be a string),
// and IAPSecurityException when packageName is not the appId given to the constructor.
// The signature is NOT verified and the tangle bytes are only kept, never decoded or used.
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
        DateTime purchaseDate { get; }
    }

    public class GooglePlayReceipt : IPurchaseReceipt
    {
        public GooglePlayReceipt(string productID, string transactionID, string packageName,
            string purchaseToken, DateTime purchaseDate, int purchaseState)
        {
            this.productID = productID;
            this.transactionID = transactionID;
            this.packageName = packageName;
            this.purchaseToken = purchaseToken;
            this.purchaseDate = purchaseDate;
            this.purchaseState = purchaseState;
        }

        public string productID { get; private set; }
        /// <summary>The orderId of the purchase data.</summary>
        public string transactionID { get; private set; }
        public string packageName { get; private set; }
        public string purchaseToken { get; private set; }
        /// <summary>purchaseTime as a UTC DateTime.</summary>
        public DateTime purchaseDate { get; private set; }
        public int purchaseState { get; private set; }
    }

    public class CrossPlatformValidator
    {
        private readonly byte[] googlePublicKey;
        private readonly byte[] appleRootCert;
        private readonly string appId;

        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
            this.googlePublicKey = googlePublicKey;
            this.appleRootCert = appleRootCert;
            appId = appBundleId;
        }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            var wrapper = MiniJson.JsonDecode(unityIAPReceipt) as Dictionary<string, object>;
            if (wrapper == null)
            {
                throw new InvalidReceiptDataException("receipt is not a JSON object");
            }
            string store = GetString(wrapper, "Store");
            if (store != GooglePlay.Name)
            {
                throw new InvalidReceiptDataException("the stand-in validates only GooglePlay receipts, not " + store);
            }
            var payload = MiniJson.JsonDecode(GetString(wrapper, "Payload")) as Dictionary<string, object>;
            if (payload == null)
            {
                throw new InvalidReceiptDataException("Payload is not a JSON object");
            }
            GetString(payload, "signature");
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
            long purchaseTime = GetLong(purchase, "purchaseTime");
            DateTime purchaseDate;
            try
            {
                purchaseDate = DateTimeOffset.FromUnixTimeMilliseconds(purchaseTime).UtcDateTime;
            }
            catch (ArgumentOutOfRangeException)
            {
                throw new InvalidReceiptDataException("purchaseTime out of range");
            }
            long state = GetLong(purchase, "purchaseState");

            var receipt = new GooglePlayReceipt(
                GetString(purchase, "productId"),
                GetString(purchase, "orderId"),
                packageName,
                GetString(purchase, "purchaseToken"),
                purchaseDate,
                (int)state);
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

        private static long GetLong(Dictionary<string, object> obj, string key)
        {
            object value;
            if (!obj.TryGetValue(key, out value) || !(value is long))
            {
                throw new InvalidReceiptDataException("receipt has no integer " + key);
            }
            return (long)value;
        }
    }
}
