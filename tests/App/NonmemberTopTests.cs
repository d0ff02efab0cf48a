using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Domain;
using Xf.Page.Contents;
using Xf.Page.NonmemberTop;
using Xf.Page.Transfer;
using Xunit;

namespace Tests
{
    /// <summary>The nonmember top: a new game, restoring the device's member, and the data transfer.</summary>
    [Collection("App")]
    public class NonmemberTopTests
    {
        static Server.GameState State => AppHost.ServerState;

        static async Task<string> LeftMemberAsync()
        {
            await AppHost.MemberAsync();
            var snsId = GameRegistry.Player.SnsId;
            await AppHost.NonmemberAsync();
            return snsId;
        }

        /// <summary>Runs the action while the server knows no member by the device's phone identifier key.</summary>
        static async Task WithoutPhoneKeysAsync(Func<Task> action)
        {
            var keys = State.Members.ToDictionary(m => m, m => m.PhoneIdentifierKey);
            foreach (var member in keys.Keys) State.SetPhoneIdentifierKey(member, null);
            try
            {
                await action();
            }
            finally
            {
                foreach (var (member, key) in keys) State.SetPhoneIdentifierKey(member, key);
            }
        }

        static async Task AtTopAsync() => await AppHost.WaitUntilAsync(() => AppHost.Page is ContentsPage && AppHost.WebView?.Url == AppHost.TopUrl);

        [Fact]
        public async Task StartWithoutRecoveryData() => await WithoutPhoneKeysAsync(async () =>
        {
            await AppHost.NonmemberAsync();
            await AppHost.TapAsync("btn_game_start");
            await AtTopAsync();
            Assert.Equal(State.Members.Last().SnsId, GameRegistry.Player.SnsId);
        });

        [Fact]
        public async Task RestoreKeepsMember()
        {
            var snsId = await LeftMemberAsync();
            await AppHost.TapAsync("btn_game_start");
            await AppHost.AnswerAsync($"(ID:{snsId})", "データ復旧");
            await AppHost.AnswerAsync("データを復旧します", "YES");
            await AtTopAsync();
            Assert.Equal(snsId, GameRegistry.Player.SnsId);
        }

        [Fact]
        public async Task StartAnewMakesNewMember()
        {
            var snsId = await LeftMemberAsync();
            await AppHost.TapAsync("btn_game_start");
            await AppHost.AnswerAsync($"(ID:{snsId})", "初めからスタート");
            await AppHost.AnswerAsync("データが初期化されます", "YES");
            await AtTopAsync();
            Assert.NotEqual(snsId, GameRegistry.Player.SnsId);
            Assert.Equal(State.Members.Last().SnsId, GameRegistry.Player.SnsId);
        }

        [Fact]
        public async Task NothingToRestoreIsTold()
        {
            var snsId = await LeftMemberAsync();
            await WithoutPhoneKeysAsync(async () =>
            {
                await AppHost.TapAsync("btn_game_start");
                await AppHost.AnswerAsync($"(ID:{snsId})", "データ復旧");
                await AppHost.AnswerAsync("データを復旧します", "YES");
                await AppHost.AnswerAsync("復旧するデータは", "閉じる");
            });
            Assert.IsType<NonmemberTopPage>(AppHost.Page);
            Assert.False(GameRegistry.Player.IsMember);
        }

        static async Task TransferLoginAsync(string snsId, string password)
        {
            await AppHost.TapAsync("btn_data_transfer");
            await AppHost.WaitUntilAsync(() => AppHost.Page is TransferPage && AppHost.WebView?.Title == "データ引き継ぎ");
            AppHost.Navigate($"https://pf.portal.example/android_app/transferLogin?transfer_id={snsId}&password={password}");
        }

        [Fact]
        public async Task TransferBringsMemberBack()
        {
            var popups = AppHost.ServerSettings.PopupIds;
            try
            {
                AppHost.ServerSettings.PopupIds = new List<int>();
                await AppHost.MemberAsync();
                var snsId = GameRegistry.Player.SnsId;
                AppHost.Navigate("appcall://Support/Open");
                await AppHost.TapAsync("btn_data_switching");
                await AppHost.WaitUntilAsync(() => AppHost.WebView.Url.Contains("/android_app/transferTop"));
                var password = State.FindBySnsId(snsId).TransferPassword;
                Assert.NotNull(password);

                await AppHost.NonmemberAsync();
                await TransferLoginAsync(snsId, password);
                await AppHost.AnswerAsync("データ引継に成功しました", "OK");
                await AtTopAsync();
                Assert.Equal(snsId, GameRegistry.Player.SnsId);
            }
            finally
            {
                AppHost.ServerSettings.PopupIds = popups;
            }
        }

        [Fact]
        public async Task WrongTransferPassword()
        {
            await AppHost.NonmemberAsync();
            await TransferLoginAsync("100001", "wrong");
            await AppHost.AnswerAsync("IDまたはパスワードに誤りがあります", "いいえ");
            await AppHost.WaitUntilAsync(() => AppHost.Page is NonmemberTopPage);
            Assert.False(GameRegistry.Player.IsMember);
        }
    }
}
