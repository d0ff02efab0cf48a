using Domain.BL.Charge;

using Newtonsoft.Json;

namespace Service.Droid.Charge.InAppBilling
{
    /// <summary>
    /// ストアの購入情報 (INAPP_PURCHASE_DATA と署名)
    /// </summary>
    public class Purchase : IPurchase
    {
        [JsonProperty("packageName")]
        public string PackageName { get; set; }

        [JsonProperty("orderId")]
        public string OrderId { get; set; }

        [JsonProperty("productId")]
        public string ProductId { get; set; }

        /// <summary>
        /// 課金ID (u_charge_info_id)
        /// </summary>
        [JsonProperty("developerPayload")]
        public string DeveloperPayload { get; set; }

        [JsonProperty("purchaseToken")]
        public string PurchaseToken { get; private set; }

        [JsonIgnore]
        public string Signature { get; private set; }

        /// <summary>
        /// ストアが返したJSONそのまま (サーバーで署名を検証する)
        /// </summary>
        [JsonIgnore]
        public string OriginalJson { get; private set; }

        public static Purchase FromJson(string purchaseData, string signature)
        {
            var purchase = JsonConvert.DeserializeObject<Purchase>(purchaseData);
            purchase.OriginalJson = purchaseData;
            purchase.Signature = signature;
            return purchase;
        }
    }
}
