/*
 * Asks the server for the maintenance state by posting maintenance_check with call_kind 0.
 */
namespace Domain.BL.Maintenance
{
    using Domain.BL.Api;
    using Domain.BL.Api.Torritia;
    using Newtonsoft.Json;
    using System.Threading;
    using System.Threading.Tasks;

    public class MaintenanceRepository
    {
        /// <summary>
        /// メンテナンスの状態を取得
        /// </summary>
        /// <returns></returns>
        public async Task<Maintenance> FindStatusAsync(CancellationToken ct = default(CancellationToken))
        {
            var condition = TorritiaHttpConditionFactory.Create("maintenance_check");
            condition.Parameters.Add("call_kind", "0");
            var client = new TorritiaHttpClient(condition);
            var response = await client.Post().RequestAsStringAsync(ct);
            // The raw body goes straight to JsonConvert rather than through
            // TorritiaApiSerializer.DeserializeAndEnsureStatus, and the request is posted without
            // SetAppliId.
            return JsonConvert.DeserializeObject<Maintenance>(response);
        }
    }
}
