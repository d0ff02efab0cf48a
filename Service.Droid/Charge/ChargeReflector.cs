using System.Threading.Tasks;

using Domain;
using Domain.BL.Charge;

using Service.Droid.Charge.InAppBilling;

namespace Service.Droid.Charge
{
    /// <summary>
    /// 購入結果をサーバーに反映し、反映できた購入をストアで消費する
    /// </summary>
    public class ChargeReflector : IChargeReflector
    {
        private readonly IChargeRequestResponse response;
        private readonly Purchase purchase;
        private readonly IInAppBillingHandler handler;

        internal ChargeReflector(IChargeRequestResponse response, Purchase purchase, IInAppBillingHandler handler)
        {
            this.response = response;
            this.purchase = purchase;
            this.handler = handler;
        }

        public string ChargeId => this.response.ChargeId;

        public string ProductId => this.response.ProductId;

        /// <summary>
        /// ストアに購入が残っているかもしれない結果ならtrue
        /// </summary>
        public bool ShoudConfirmStoreCacheOnError => this.response.Status.ShouldRemoveStoreCache();

        public bool IsSuccessful => this.response.Status == ChargeRequestStatus.OK;

        public async Task<ChargeReflection> ReflectAsync()
        {
            var reflection = await Resolver.ChargeRepository.NotifyChargeResultAsync(this.response);
            if (this.purchase != null && reflection.Status.IsConsumable())
            {
                await Task.Run(() => this.handler.ConsumePurchase(this.purchase));
            }
            return reflection;
        }
    }
}
