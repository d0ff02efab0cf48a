/*
 * Asks the server whether this device has data that can be restored.
 */
namespace Domain.BL.Recovery
{
    using System;
    using Domain.BL.Api;
    using Domain.BL.Api.Torritia;
    using Core.Extensions;
    using System.Threading;
    using System.Threading.Tasks;
    using Core.Net;

    public class RecoveryRepository
    {
        /// <summary>
        /// Passed to RetrySetting for the confirm request.
        /// </summary>
        const int MaxRetryCount = 5;

        /// <summary>
        /// 引継ぎ目的で使えるデータがあるかを問い合わせる
        /// </summary>
        /// <returns>引継ぎ先があるかどうかの結果</returns>
        public async Task<RecoveryData> FindAsync(CancellationToken ct = default(CancellationToken))
        {
            // 会員の場合はそもそもリカバリしないので
            if (GameRegistry.Player.IsMember)
            {
                // Members never restore, so they get Exists false without a request; this relies
                // on IsMember having been set by StartUpTask first.
                return new RecoveryData
                {
                    Exists = false
                };
            }
            var condition = TorritiaHttpConditionFactory.Create("recovery_confirm_request");
            // Only the device identifier key is sent, not IDFV as in the restore request.
            condition.Parameters.Add("phone_identifier_key", Resolver.Device.IdentifierKey);
            condition.Retry = new RetrySetting(MaxRetryCount);
            var client = new TorritiaHttpClient(condition);
            var response = await Resolver.CreateTorritiaHttpClientResultGetter(client.Post().SetAppliId(), ct).GetFromSendDataAsync();
            // confirm_status is inverted by RecoveryDataExistsJsonConverter.
            return TorritiaApiSerializer.DeserializeAndEnsureStatus<RecoveryData>(response);
        }
    }
}
