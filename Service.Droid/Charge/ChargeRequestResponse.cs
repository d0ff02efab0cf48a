using Domain.BL.Charge;

using Service.Droid.Charge.InAppBilling;

namespace Service.Droid.Charge
{
    /// <summary>
    /// ストアでの購入結果 (購入できた時は課金ID・商品IDもストアの購入情報から)
    /// </summary>
    public class ChargeRequestResponse : IChargeRequestResponse
    {
        public ChargeRequestResponse(ChargeRequest request, ChargeRequestStatus status, Purchase purchase = null)
        {
            this.ChargeId = purchase?.DeveloperPayload ?? request?.ChargeId;
            this.ProductId = purchase?.ProductId ?? request?.ProductId;
            this.Status = status;
            this.PurchaseData = purchase?.OriginalJson;
            this.Signature = purchase?.Signature;
        }

        public string ChargeId { get; }

        public string ProductId { get; }

        public ChargeRequestStatus Status { get; }

        public string PurchaseData { get; }

        public string Signature { get; }
    }
}
