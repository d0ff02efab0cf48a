/*
 * Tells the server a data transfer finished by reusing session_check with call_kind 1 and the
 * contents cookie.
 */
namespace Domain.BL.Transfer
{
    using Domain.BL.Api;
    using Domain.BL.Api.Torritia;
    using System.Threading;
    using System.Threading.Tasks;

    internal class TransferRepository
    {
        /// <summary>
        /// データ引き継ぎの完了通知
        /// </summary>
        /// <returns></returns>
        public async Task NotifyComplete(CancellationToken ct = default(CancellationToken))
        {
            var condition = TorritiaHttpConditionFactory.Create("session_check");
            condition.Parameters.Add("call_kind", "1");
            condition.SetContentsCookie();
            var client = new TorritiaHttpClient(condition);
            // Only completion matters here; nothing is read from the response.
            await client.Post().SetAppliId().RequestAsync(ct);
        }
    }
}
