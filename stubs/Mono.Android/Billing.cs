// Stand-in for Google Play's in-app billing service (IInAppBillingService, API 3) as the app binds it, and the
// Play Store's buy screen. It answers unpaid (the buy ends cancelled) unless a test has called PayNextPurchase.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;

namespace Com.Android.Vending.Billing
{
    public interface IInAppBillingService
    {
        int IsBillingSupported(int apiVersion, string packageName, string type);
        Bundle GetSkuDetails(int apiVersion, string packageName, string type, Bundle skusBundle);
        Bundle GetBuyIntent(int apiVersion, string packageName, string sku, string type, string developerPayload);
        Bundle GetPurchases(int apiVersion, string packageName, string type, string continuationToken);
        int ConsumePurchase(int apiVersion, string packageName, string purchaseToken);
    }

    public static class IInAppBillingServiceStub
    {
        public static IInAppBillingService AsInterface(IBinder obj) => obj as IInAppBillingService;
    }

    /// <summary>The Play Store on the device. Its products are in billing-catalog.json; what it holds (bought, not
    /// yet consumed) is kept in memory, and only a buy that PayNextPurchase made paid adds to it.</summary>
    public static class PlayStore
    {
        static int payNext;

        /// <summary>For tests only: the next buy is paid (RESULT_OK with the purchase data) instead of cancelled.</summary>
        public static void PayNextPurchase() => Interlocked.Exchange(ref payNext, 1);

        internal static bool TakePayment() => Interlocked.Exchange(ref payNext, 0) == 1;

        internal static IBinder Bind(Intent intent)
            => intent.Action == "com.android.vending.billing.InAppBillingService.BIND" && intent.Package == "com.android.vending" ? new BillingService() : null;
    }

    sealed class BillingService : Binder, IInAppBillingService
    {
        const int Ok = 0, UserCanceled = 1, BillingUnavailable = 3, ItemUnavailable = 4, DeveloperError = 5, ItemAlreadyOwned = 7, ItemNotOwned = 8;
        static readonly object gate = new object();
        static readonly Lazy<JsonArray> catalog = new Lazy<JsonArray>(() => JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "billing-catalog.json"))).AsArray());

        /// <summary>The purchases held: {"data": INAPP_PURCHASE_DATA, "signature": ...}.</summary>
        static readonly JsonArray held = new JsonArray();

        static string Field(JsonNode purchase, string name) => (string)JsonNode.Parse((string)purchase["data"])[name];

        static Bundle Answer(int code)
        {
            var bundle = new Bundle();
            bundle.PutInt("RESPONSE_CODE", code);
            return bundle;
        }

        static bool Supported(int apiVersion, string packageName, string type)
            => apiVersion >= 3 && type == "inapp" && packageName == Manifest.Package;

        public int IsBillingSupported(int apiVersion, string packageName, string type)
            => Supported(apiVersion, packageName, type) ? Ok : BillingUnavailable;

        public Bundle GetSkuDetails(int apiVersion, string packageName, string type, Bundle skusBundle)
        {
            if (!Supported(apiVersion, packageName, type)) return Answer(DeveloperError);
            var ids = skusBundle.GetStringArrayList("ITEM_ID_LIST") ?? new List<string>();
            var answer = Answer(Ok);
            answer.PutStringArrayList("DETAILS_LIST", catalog.Value.Where(p => ids.Contains((string)p["productId"]))
                .Select(p => { var details = p.DeepClone(); details["type"] = type; return details.ToJsonString(); }).ToList());
            return answer;
        }

        public Bundle GetBuyIntent(int apiVersion, string packageName, string sku, string type, string developerPayload)
        {
            if (!Supported(apiVersion, packageName, type)) return Answer(DeveloperError);
            var product = catalog.Value.FirstOrDefault(p => (string)p["productId"] == sku);
            if (product == null) return Answer(ItemUnavailable);
            lock (gate)
            {
                if (held.Any(h => Field(h, "productId") == sku)) return Answer(ItemAlreadyOwned);
            }
            var answer = Answer(Ok);
            answer.PutParcelable("BUY_INTENT", new PendingIntent((activity, requestCode) => Buy(activity, requestCode, product, developerPayload)));
            return answer;
        }

        /// <summary>The buy screen: the person sees the product and its price, then pays or backs out.</summary>
        static void Buy(Activity activity, int requestCode, JsonNode product, string developerPayload)
        {
            global::Android.Device.Print("store", $"purchase {product["title"]} {product["price"]}");
            var result = new Intent();
            if (!PlayStore.TakePayment())
            {
                result.PutExtra("RESPONSE_CODE", UserCanceled);
                activity.DeliverResult(requestCode, Result.Canceled, result);
                return;
            }
            var data = new JsonObject
            {
                ["orderId"] = $"GPA.{RandomNumberGenerator.GetInt32(1000, 10000)}-{RandomNumberGenerator.GetInt32(1000, 10000)}-{RandomNumberGenerator.GetInt32(1000, 10000)}-{RandomNumberGenerator.GetInt32(10000, 100000)}",
                ["packageName"] = Manifest.Package,
                ["productId"] = (string)product["productId"],
                ["purchaseTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                ["purchaseState"] = 0,
                ["developerPayload"] = developerPayload,
                ["purchaseToken"] = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32)),
            }.ToJsonString();
            var signature = Convert.ToBase64String(HMACSHA256.HashData(Encoding.UTF8.GetBytes(Manifest.Package), Encoding.UTF8.GetBytes(data)));
            lock (gate) held.Add(new JsonObject { ["data"] = data, ["signature"] = signature });
            result.PutExtra("RESPONSE_CODE", Ok).PutExtra("INAPP_PURCHASE_DATA", data).PutExtra("INAPP_DATA_SIGNATURE", signature);
            activity.DeliverResult(requestCode, Result.Ok, result);
        }

        public Bundle GetPurchases(int apiVersion, string packageName, string type, string continuationToken)
        {
            if (!Supported(apiVersion, packageName, type)) return Answer(DeveloperError);
            var answer = Answer(Ok);
            lock (gate)
            {
                answer.PutStringArrayList("INAPP_PURCHASE_ITEM_LIST", held.Select(h => Field(h, "productId")).ToList());
                answer.PutStringArrayList("INAPP_PURCHASE_DATA_LIST", held.Select(h => (string)h["data"]).ToList());
                answer.PutStringArrayList("INAPP_DATA_SIGNATURE_LIST", held.Select(h => (string)h["signature"]).ToList());
            }
            return answer;
        }

        public int ConsumePurchase(int apiVersion, string packageName, string purchaseToken)
        {
            if (!Supported(apiVersion, packageName, "inapp")) return DeveloperError;
            lock (gate)
            {
                var purchase = held.FirstOrDefault(h => Field(h, "purchaseToken") == purchaseToken);
                if (purchase == null) return ItemNotOwned;
                held.Remove(purchase);
                return Ok;
            }
        }
    }
}
