/*
 * Applies a transfer response like a login: it parses the response, takes LoginId from the web
 * view's cookie for the server URL, saves the play data, then notifies completion.
 */
namespace Domain.BL.Transfer
{
    using Domain.BL.Api.Torritia;
    using Domain.BL.Member;
    using System.Linq;
    using System.Threading.Tasks;

    public class TransferService
    {
        /// <summary>
        /// データ引き継ぎのサーバーのレスポンスからゲームデータに反映する
        /// </summary>
        /// <param name="jsonResponse"></param>
        /// <returns></returns>
        public async Task ReflectAsync(string jsonResponse)
        {
            var response = TorritiaApiSerializer.DeserializeAndEnsureStatus<CreateMemberResponse>(jsonResponse);
            // First throws if the web view holds no login cookie, before anything is saved.
            response.LoginId = Resolver.WebViewCookieService.GetCookies(Resolver.AppConfig.TorritiaUrl).First(c => c.Name == AppSettings.TorritiaLoginKey).Value;
            // ゲーム固有のデータをダウンロードする
            // 基本的にログインと同じ
            await GameRegistry.SavePlayDataAsync(response);
            // The catch only sees exceptions thrown synchronously by NotifyComplete; later
            // failures stay inside the task nobody awaits.
            try
            {
                // 失敗しても問題ないので、awaitしない
                new TransferRepository().NotifyComplete();
            }
            catch
            {

            }
        }
    }
}
