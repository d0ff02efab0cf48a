using System.Threading.Tasks;

using Domain.BL.Api;
using Domain.BL.Api.Torritia;
using Domain.BL.Charge;

using Newtonsoft.Json;

namespace Service.Droid.Charge
{
    /// <summary>
    /// 購入結果をTorritiaに通知する
    /// </summary>
    public class ChargeRepository : IChargeRepository
    {
        public async Task<ChargeReflection> NotifyChargeResultAsync(IChargeRequestResponse response)
        {
            var condition = new GameHttpCondition(ChargeConfig.ChargeResponseUrl);
            condition.Parameters
                .Add("u_charge_info_id", response.ChargeId)
                .Add("product_id", response.ProductId)
                .Add("status", ((int)response.Status).ToString())
                .Add("purchase_data", response.PurchaseData)
                .Add("signature", response.Signature);
            var json = await new TorritiaHttpClient(condition).Post().SetAppliId().RequestAsStringAsync();
            return JsonConvert.DeserializeObject<ChargeReflection>(json);
        }
    }
}
