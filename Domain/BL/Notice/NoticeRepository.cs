/*
 * Fetches the pop-up IDs to show. It returns an empty list without any request for non-members, or
 * when the stored PopupShow says the next reset has not passed.
 */
namespace Domain.BL.Notice
{
    using Domain.BL.Api.Torritia;
    using Newtonsoft.Json;
    using Domain.BL.Preference;
    using System.Threading;
    using System.Threading.Tasks;

    public class NoticeRepository
    {
        /// <summary>
        /// ポップアップ一覧
        /// </summary>
        /// <param name="ct">The ct.</param>
        /// <returns>Task.</returns>
        public async Task<PopupList> FindPopupListAsync(CancellationToken ct = default (CancellationToken))
        {
            // IsMember must already be set; StartUpTask calls this only after SetMemberStatus.
            if (!GameRegistry.Player.IsMember)
            {
                return new PopupList();
            }

            // A missing PopupShow preference comes back null and lets the request go ahead.
            PopupShow popupShow = await PreferenceIO.Instance.ResolveAsync<PopupShow>();
            // さきにプリファレンスを見てポップアップ表示を抑制する場合
            if (popupShow != null && !popupShow.CanShow())
            {
                return new PopupList();
            }
            var condition = TorritiaHttpConditionFactory.Create("pop_up_request");
            // NATIVEの検査時に/top/pop_up_requestに変わった
            var client = new TorritiaHttpClient(condition).Post().SetAppliId();
            var response = await Resolver.CreateTorritiaHttpClientResultGetter(client, ct).GetFromSendDataAsync();
            return TorritiaApiSerializer.DeserializeAndEnsureStatus<PopupList>(response);
        }
    }
}
