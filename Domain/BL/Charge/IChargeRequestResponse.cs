namespace Domain.BL.Charge
{
    /// <summary>
    /// ストアでの購入結果 (課金反映の通知に使う)
    /// </summary>
    public interface IChargeRequestResponse
    {
        string ChargeId { get; }

        string ProductId { get; }

        ChargeRequestStatus Status { get; }

        string PurchaseData { get; }

        string Signature { get; }
    }
}
