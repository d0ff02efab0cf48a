/*
 * Declares the Android in-app billing contract: looking up products, launching a purchase, reading
 * owned purchases and consuming them by purchase or token. It also holds the bundle keys, response
 * codes and item type strings used with Google Play in-app billing version 3, which
 * Billing.APIVersion names.
 */
using System.Collections.Generic;
using Domain.BL.Charge;

namespace Service.Droid.Charge.InAppBilling
{
    interface IInAppBillingHandler
    {
        System.Threading.Tasks.Task<Product> GetProduct(string productId);

        System.Threading.Tasks.Task<IList<Product>> GetProduct(IList<string> productIds);

        void LaunchPurchaseFlow(ChargeRequest request);
        
        Purchase GetPurchase(string productId, string payload = null);

        IDictionary<string, Purchase> GetPurchase(IList<string> productIds);
        
        IEnumerable<Purchase> GetPurchases();
        
        bool ConsumePurchase(IPurchase purchase);
        
        bool ConsumePurchase(string token);
    }
    
    /// <summary>
    /// The numbers match the billing service's response codes; 2 has no member, so casting 2 gives
    /// an unnamed enum value.
    /// </summary>
    internal enum BillingResult
    {
        OK = 0,
        UserCanceled = 1,
        BillingUnavailable = 3,
        ItemUnavailable = 4,
        DeveloperError = 5,
        Error = 6,
        ItemAlreadyOwned = 7,
        ItemNotOwned = 8
    }

    internal static class Billing
    {
        public const int APIVersion = 3;

        public const string SkuDetailsList = "DETAILS_LIST";

        public const string ItemIdList = "ITEM_ID_LIST";
    }

    internal static class BillingResponse
    {
        public const string Code = "RESPONSE_CODE";

        public const string BuyIntent = "BUY_INTENT";

        public const string InAppPurchaseData = "INAPP_PURCHASE_DATA";

        public const string InAppDataSignature = "INAPP_DATA_SIGNATURE";

        public const string InAppDataSignatureList = "INAPP_DATA_SIGNATURE_LIST";

        public const string InAppPurchaseItemList = "INAPP_PURCHASE_ITEM_LIST";

        public const string InAppPurchaseDataList = "INAPP_PURCHASE_DATA_LIST";

        /// <summary>
        /// When present, more owned items remain and must be fetched with a further query that
        /// passes this token.
        /// </summary>
        public const string InAppContinuationToken = "INAPP_CONTINUATION_TOKEN";
    }

    internal static class ItemType
    {
        /// <summary>
        /// Item type strings sent to the service: one-time products use "inapp" and subscriptions
        /// use "subs".
        /// </summary>
        public const string InApp = "inapp";
        public const string Subscription = "subs";
    }
}
