using System;
using System.Linq;
using System.Threading.Tasks;

using Android.App;

using Domain.BL.Charge;

using Service.Droid.Charge.InAppBilling;
using Service.Droid.Config;

namespace Service.Droid.Charge
{
    /// <summary>
    /// ストアでの購入 (購入画面の結果はActivityのOnActivityResultに届く)
    /// </summary>
    public class ChargeRequestService : IChargeRequestService
    {
        private readonly InAppBillingHandler handler;
        private ChargeRequest request;

        public event EventHandler<ChargeReceiveResponseEventArgs> OnReceiveResponse;

        /// <summary>
        /// ストアに残っている (まだ反映していない) 購入
        /// </summary>
        public event EventHandler<ChargeReceiveResponseEventArgs> OnRestart;

        internal ChargeRequestService(InAppBillingHandler handler)
        {
            this.handler = handler;
            this.handler.OnPurchaseFlowFailed += (s, e) => this.ReceiveFailure(e.Request, e.Status);
            App.Instance.OnActivityResult += this.ReceiveActivityResult;
        }

        public bool CanPayment => this.handler.IsConnected;

        /// <summary>
        /// ストアに残っている購入があればその反映を先に (OnRestart)、なければ購入画面を開く
        /// </summary>
        public async Task RequestAsync(ChargeRequest request)
        {
            this.request = request;
            var owned = await Task.Run(() => this.handler.GetPurchases().ToList());
            if (owned.Any())
            {
                owned.ForEach(this.Restart);
                return;
            }
            this.handler.LaunchPurchaseFlow(request);
        }

        private void ReceiveActivityResult(object sender, ActivityResultEventArgs e)
        {
            if (!e.IsTargetRequest(ActivityRequestCode.ChargeRequest))
            {
                return;
            }

            var code = (BillingResult)(e.Data?.GetIntExtra(BillingResponse.Code, (int)BillingResult.OK) ?? (int)BillingResult.Error);
            if (code != BillingResult.OK || e.ResultCode != (int)Result.Ok)
            {
                this.ReceiveFailure(this.request, code == BillingResult.OK ? ChargeRequestStatus.Canceled : InAppBillingHandler.ToStatus(code));
                return;
            }

            var purchase = Purchase.FromJson(e.Data.GetStringExtra(BillingResponse.InAppPurchaseData), e.Data.GetStringExtra(BillingResponse.InAppDataSignature));
            this.OnReceiveResponse?.Invoke(this, this.CreateEventArgs(new ChargeRequestResponse(this.request, ChargeRequestStatus.OK, purchase), purchase));
        }

        private void ReceiveFailure(ChargeRequest request, ChargeRequestStatus status)
        {
            var owned = status == ChargeRequestStatus.ItemAlreadyOwned ? this.handler.GetPurchase(request?.ProductId) : null;
            if (owned != null)
            {
                this.Restart(owned);
                return;
            }
            this.OnReceiveResponse?.Invoke(this, this.CreateEventArgs(new ChargeRequestResponse(request, status), null));
        }

        private void Restart(Purchase purchase)
        {
            this.OnRestart?.Invoke(this, this.CreateEventArgs(new ChargeRequestResponse(null, ChargeRequestStatus.OK, purchase), purchase));
        }

        private ChargeReceiveResponseEventArgs CreateEventArgs(IChargeRequestResponse response, Purchase purchase)
            => new ChargeReceiveResponseEventArgs(new ChargeReflector(response, purchase, this.handler));
    }
}
