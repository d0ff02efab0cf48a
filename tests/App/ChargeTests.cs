using System.Linq;
using System.Threading.Tasks;
using Com.Android.Vending.Billing;
using Domain;
using Xunit;

namespace Tests
{
    /// <summary>A purchase from the shop page: the store's answer reported and the result page loaded.</summary>
    [Collection("App")]
    public class ChargeTests
    {
        /// <summary>Opens the shop and follows its link for the product; returns the charge id.</summary>
        static async Task<string> BuyAsync(string productId)
        {
            await AppHost.MemberAsync();
            AppHost.Navigate("https://2ldk.contents.example/shop/top");
            await AppHost.WaitUntilAsync(() => AppHost.WebView.Title == "ショップ");
            var link = AppHost.Screen().SelectMany(l => l.Split('\n')).Select(l => l.Trim()).Single(l => l.StartsWith("link http://torritia/chargeRequest") && l.EndsWith("product_id=" + productId));
            AppHost.Navigate(link.Substring("link ".Length));
            return link.Split("u_charge_info_id=")[1].Split('&')[0];
        }

        static Task ResultAsync(string chargeId, int result)
            => AppHost.WaitUntilAsync(() => AppHost.WebView?.Url == $"https://2ldk.contents.example/shop/result?charge_id={chargeId}&result={result}");

        static async Task<bool> HeldAsync(string productId) => (await Resolver.ProductGetService.Get(productId)).ExistsConsumable;

        [Fact]
        public async Task PaidPurchase()
        {
            PlayStore.PayNextPurchase();
            var adjust = AppHost.LineAsync(l => l.StartsWith("[adjust] event YOUR_ADJUST_PURCHASE_TOKEN"));
            var chargeId = await BuyAsync("com.example.j.2ldk.1");
            await ResultAsync(chargeId, 1);
            Assert.Contains(AppHost.ServerState.Purchases, p => p.ChargeId == chargeId && p.ProductId == "com.example.j.2ldk.1" && p.SnsId == GameRegistry.Player.SnsId);
            Assert.False(await HeldAsync("com.example.j.2ldk.1"));
            await adjust;
        }

        [Fact]
        public async Task CancelledPurchase()
        {
            var store = AppHost.LineAsync(l => l == "[store] purchase ハート 25個 ¥648");
            var chargeId = await BuyAsync("com.example.j.2ldk.2");
            await store;
            await ResultAsync(chargeId, 2);
            Assert.DoesNotContain(AppHost.ServerState.Purchases, p => p.ChargeId == chargeId);
        }

        [Fact]
        public async Task HeldPurchaseIsReflectedBeforeTheNextBuy()
        {
            await AppHost.MemberAsync();
            var sessions = AppHost.ServerState.Sessions.ToList();
            AppHost.ServerState.Sessions.Clear(); // the server no longer knows the player: it refuses the report (result=4)
            string chargeId;
            try
            {
                PlayStore.PayNextPurchase();
                chargeId = await BuyAsync("com.example.j.2ldk.3");
                await AppHost.AnswerAsync("追加購入できませんでした", "閉じる");
                await ResultAsync(chargeId, 4);
                Assert.True(await HeldAsync("com.example.j.2ldk.3"));

                await BuyAsync("com.example.j.2ldk.1"); // the held purchase goes first, and is refused again
                await AppHost.AnswerAsync("購入済みのアイテムを反映します", "OK");
                await AppHost.AnswerAsync("追加購入できませんでした", "閉じる");
                await ResultAsync(chargeId, 4);
            }
            finally
            {
                sessions.ForEach(s => AppHost.ServerState.Sessions[s.Key] = s.Value);
            }
            await BuyAsync("com.example.j.2ldk.1");
            await AppHost.AnswerAsync("購入済みのアイテムを反映します", "OK");
            await AppHost.AnswerAsync("反映が完了しました", "はい");
            await ResultAsync(chargeId, 1);
            Assert.False(await HeldAsync("com.example.j.2ldk.3"));
        }
    }
}
