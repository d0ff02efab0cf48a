/*
 * Runs startup: it loads preferences, starts the version fetch, resolves membership, then starts
 * the pop-up and recovery fetches, storing all three results in GameRegistry. The version fetch
 * runs alongside the member check. The other two start only after SetMemberStatus because both
 * read GameRegistry.Player.IsMember.
 */
namespace Domain.BL.StartUp
{
    using Core.Extensions;
    using Domain.BL.AppliVersion;
    using Domain.BL.Member;
    using Domain.BL.Notice;
    using Domain.BL.Preference;
    using System.Threading;
    using System.Threading.Tasks;
    using Domain.BL.Recovery;

    public class StartUpTask
    {
        public async Task RunAsync()
        {
            await GameRegistry.LoadPreferenceAsync();
            // 並列で取得可能なものの場合は async + await で並列実行する
            using (var ts = new CancellationTokenSource())
            {
                // 非同期メソッドもしくはAwaitableを返すメソッドは
                // 次の行に移らずに非同期に実行される
                // 依存関係のないものは並列に次々と取得しに行く
                var resolveVesionUpdaterTask = new VersionRepository().FindVersionUpdaterAsync(ts.Token);
                MemberStatus memberStatus = await ResolveMemberStatusAndRemoveDataIfNonmember(ts.Token);
                GameRegistry.Player.SetMemberStatus(memberStatus);

                var resolvePopupListTask = new NoticeRepository().FindPopupListAsync(ts.Token);
                var resolveRecoveryDataTask = new RecoveryRepository().FindAsync(ts.Token);

                // もし、依存関係(今回の場合はnonmemberだったらpreferenceの初期化をしたい)があるなら、awaitで実行順序を解決する

                GameRegistry.VersionUpdater = await resolveVesionUpdaterTask;
                // A failed fetch throws at its await, leaving the later results unassigned.
                GameRegistry.RecoveryData = await resolveRecoveryDataTask;
                GameRegistry.PopupList = await resolvePopupListTask;
            }
        }

        private async Task<MemberStatus> ResolveMemberStatusAndRemoveDataIfNonmember(CancellationToken ct)
        {
            // Without a saved SnsId the user is treated as a non-member, with no server call and
            // no data removal.
            if (StringExtension.IsNullOrWhiteSpace(GameRegistry.Player.SnsId))
            {
                return new MemberStatus { IsMember = false };
            }
            MemberStatus memberStatus = await new MemberRepository().FindAsync(ct);
            if (memberStatus.IsMember)
            {
                return memberStatus;
            }
            // When the server denies membership, all stored preferences are removed and
            // GameRegistry is refreshed before the caller sets the status on the current Player.
            await PreferenceIO.Instance.RemoveAllAsync();
            GameRegistry.Refresh();
            return memberStatus;
        }
    }
}
