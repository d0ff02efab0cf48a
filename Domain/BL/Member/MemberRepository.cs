/*
 * Wraps three member API calls: session check, game start and data restore. Each builds a
 * condition, posts it, and deserializes through TorritiaApiSerializer.DeserializeAndEnsureStatus.
 * CreateAsync and RestoreAsync then unescape TopUrl and fill LoginId from the login cookie the
 * client received, so GameRegistry.SavePlayDataAsync gets complete play data.
 */
namespace Domain.BL.Member
{
    using System;
    using System.Globalization;
    using Core.Extensions;
    using Domain.BL.Ad;
    using Domain.BL.Api;
    using Domain.BL.Api.Torritia;
    using Domain.BL.Preference;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    internal class MemberRepository
    {
        /// <summary>
        /// 会員情報を取得する
        /// </summary>
        /// <param name="ct"></param>
        /// <returns></returns>
        public async Task<MemberStatus> FindAsync(CancellationToken ct = default(CancellationToken))
        {
            var condition = TorritiaHttpConditionFactory.Create("session_check");
            // call_kind 0 is the plain status query; TransferRepository sends 1 to the same
            // endpoint.
            condition.Parameters.Add("call_kind", "0");
            var client = new TorritiaHttpClient(condition);
            var response = await client.Post().SetAppliId().RequestAsStringAsync(ct);
            return TorritiaApiSerializer.DeserializeAndEnsureStatus<MemberStatus>(response);
        }

        /// <summary>
        /// プレイヤー情報を更新する
        /// </summary>
        /// <param name="ct"></param>
        /// <returns></returns>
        public async Task<CreateMemberResponse> CreateAsync(CancellationToken ct = default(CancellationToken))
        {
            // With no stored ad preference, ad is null and ad?.Id passes null as ad_id.
            var ad = await PreferenceIO.Instance.ResolveAsync<AdProperty>();
			var condition = TorritiaHttpConditionFactory.Create("gameStartRequest");
			condition.Parameters
				.Add("ad_id", ad?.Id)
				.Add("phone_identifier_key", Resolver.Device.IdentifierKey) //  za用のデバイスID
				.Add("idfv_key", Resolver.Device.IDFV);
			var client = new TorritiaHttpClient(condition).Post().SetAppliId();
            var responseString = await Resolver.CreateTorritiaHttpClientResultGetter(client, ct).GetAsync();

            // 起動した時刻をプリファレンスに保存する
            GameRegistry.Player.AppStartTime = DateTime.Now.ToString("yyyy-MM-ddHH:mm:ss", new CultureInfo("en-US"));

            // プレイデータを作成
            var response = TorritiaApiSerializer.DeserializeAndEnsureStatus<CreateMemberResponse>(responseString);
            // TopUrl arrives percent-encoded, e.g. %2F becomes /.
            response.TopUrl = Uri.UnescapeDataString(response.TopUrl);
            // First throws InvalidOperationException when the response set no cookie named
            // AppSettings.TorritiaLoginKey.
            response.LoginId = client.GetCookies().OfType<System.Net.Cookie>().First(c => c.Name == AppSettings.TorritiaLoginKey).Value;
            return response;
        }

        /// <summary>
        /// 引き継ぎ
        /// </summary>
        /// <returns></returns>
        public async Task<RestoreMemberResponse> RestoreAsync(CancellationToken ct = default(CancellationToken))
        {
            var condition = TorritiaHttpConditionFactory.Create("recovery_request");
            condition.Parameters
                .Add("phone_identifier_key", Resolver.Device.IdentifierKey)
                .Add("idfv_key", Resolver.Device.IDFV);

            var client = new TorritiaHttpClient(condition).Post().SetAppliId();
            var responseString = await Resolver.CreateTorritiaHttpClientResultGetter(client, ct).GetFromSendDataAsync();

            var response = TorritiaApiSerializer.DeserializeAndEnsureStatus<RestoreMemberResponse>(responseString);
            // This check comes before TopUrl and cookie handling, so nothing is read from a
            // response that has no restorable data.
            if (!response.Exists)
            {
                // 見つからない場合は例外を投げる
                throw new FailedToRestoreException();
            }
            // プレイデータを作成
            response.TopUrl = Uri.UnescapeDataString(response.TopUrl);
            response.LoginId = client.GetCookies().OfType<System.Net.Cookie>().First(c => c.Name == AppSettings.TorritiaLoginKey).Value;
            return response;
        }
    }
}
