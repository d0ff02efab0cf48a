using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;

using Com.Android.Vending.Billing;

using Domain.BL.Charge;

using Newtonsoft.Json;

using Service.Droid.Config;

namespace Service.Droid.Charge.InAppBilling
{
    /// <summary>
    /// Google Playの課金サービス (In-app Billing v3) を使う
    /// </summary>
    class InAppBillingHandler : Java.Lang.Object, IInAppBillingHandler, IServiceConnection
    {
        private const string BindAction = "com.android.vending.billing.InAppBillingService.BIND";
        private const string VendingPackage = "com.android.vending";

        private readonly Context context;
        private IInAppBillingService service;

        /// <summary>
        /// 購入画面を開けなかった (購入済みなど)
        /// </summary>
        public event EventHandler<ChargeRequestEventArgs> OnPurchaseFlowFailed;

        public InAppBillingHandler(Context context)
        {
            this.context = context;
            var intent = new Intent(BindAction);
            intent.SetPackage(VendingPackage);
            context.BindService(intent, this, Bind.AutoCreate);
        }

        public bool IsConnected => this.service != null;

        private IInAppBillingService Service => this.service ?? throw new ChargeException("課金サービスに接続していません");

        private string PackageName => this.context.PackageName;

        public void OnServiceConnected(ComponentName name, IBinder binder)
        {
            var connected = IInAppBillingServiceStub.AsInterface(binder);
            if (connected.IsBillingSupported(Billing.APIVersion, this.PackageName, ItemType.InApp) == (int)BillingResult.OK)
            {
                this.service = connected;
            }
        }

        public void OnServiceDisconnected(ComponentName name)
        {
            this.service = null;
        }

        public async Task<Product> GetProduct(string productId)
            => (await this.GetProduct(new List<string> { productId })).FirstOrDefault();

        /// <summary>
        /// 商品情報 (ストアが持っている未消費の購入があれば ExistsConsumable)
        /// </summary>
        public Task<IList<Product>> GetProduct(IList<string> productIds) => Task.Run<IList<Product>>(() =>
        {
            var query = new Bundle();
            query.PutStringArrayList(Billing.ItemIdList, productIds);
            var details = this.Service.GetSkuDetails(Billing.APIVersion, this.PackageName, ItemType.InApp, query);
            EnsureOK(details);
            var owned = this.GetPurchases().Select(p => p.ProductId).ToList();
            return details.GetStringArrayList(Billing.SkuDetailsList)
                          .Select(JsonConvert.DeserializeObject<Product>)
                          .Select(p => { p.ExistsConsumable = owned.Contains(p.ProductId); return p; })
                          .ToList();
        });

        /// <summary>
        /// 購入画面を開く (結果は ActivityRequestCode.ChargeRequest で OnActivityResult に届く)
        /// </summary>
        public void LaunchPurchaseFlow(ChargeRequest request)
        {
            var answer = this.Service.GetBuyIntent(Billing.APIVersion, this.PackageName, request.ProductId, ItemType.InApp, request.ChargeId);
            var code = (BillingResult)answer.GetInt(BillingResponse.Code);
            if (code != BillingResult.OK)
            {
                this.OnPurchaseFlowFailed?.Invoke(this, new ChargeRequestEventArgs(request, ToStatus(code), (int)code));
                return;
            }
            var buyIntent = (PendingIntent)answer.GetParcelable(BillingResponse.BuyIntent);
            var activity = (Activity)Xamarin.Forms.Forms.Context;
            activity.StartIntentSenderForResult(buyIntent.IntentSender, (int)ActivityRequestCode.ChargeRequest, new Intent(), 0, 0, 0);
        }

        public Purchase GetPurchase(string productId, string payload = null)
            => this.GetPurchases().FirstOrDefault(p => p.ProductId == productId && (payload == null || p.DeveloperPayload == payload));

        public IDictionary<string, Purchase> GetPurchase(IList<string> productIds)
            => this.GetPurchases().Where(p => productIds.Contains(p.ProductId)).ToDictionary(p => p.ProductId);

        /// <summary>
        /// ストアが持っている未消費の購入
        /// </summary>
        public IEnumerable<Purchase> GetPurchases()
        {
            var purchases = new List<Purchase>();
            string continuationToken = null;
            do
            {
                var owned = this.Service.GetPurchases(Billing.APIVersion, this.PackageName, ItemType.InApp, continuationToken);
                EnsureOK(owned);
                var data = owned.GetStringArrayList(BillingResponse.InAppPurchaseDataList);
                var signatures = owned.GetStringArrayList(BillingResponse.InAppDataSignatureList);
                purchases.AddRange(data.Select((json, i) => Purchase.FromJson(json, signatures[i])));
                continuationToken = owned.GetString(BillingResponse.InAppContinuationToken);
            } while (continuationToken != null);
            return purchases;
        }

        public bool ConsumePurchase(IPurchase purchase) => this.ConsumePurchase(purchase.PurchaseToken);

        public bool ConsumePurchase(string token)
            => this.Service.ConsumePurchase(Billing.APIVersion, this.PackageName, token) == (int)BillingResult.OK;

        internal static ChargeRequestStatus ToStatus(BillingResult code)
        {
            switch (code)
            {
                case BillingResult.OK:
                    return ChargeRequestStatus.OK;
                case BillingResult.UserCanceled:
                    return ChargeRequestStatus.Canceled;
                case BillingResult.ItemAlreadyOwned:
                    return ChargeRequestStatus.ItemAlreadyOwned;
                default:
                    return ChargeRequestStatus.Error;
            }
        }

        private static void EnsureOK(Bundle answer)
        {
            var code = (BillingResult)answer.GetInt(BillingResponse.Code);
            if (code != BillingResult.OK)
            {
                throw new ChargeException($"In-app Billing: {code}");
            }
        }
    }
}
