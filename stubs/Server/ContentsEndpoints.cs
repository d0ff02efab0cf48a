// Stand-in for the game's servers: the game's contents server (pages, nativeapp API) and its resource files.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.StaticFiles;

namespace Server
{
    /// <summary>
    /// The contents host's pages and JSON endpoints, and the resource files (contents hosts and the image host).
    /// </summary>
    internal static class ContentsEndpoints
    {
        /// <summary>The shop's products (ids as in the app's AdjustTokenConfig) and their prices in yen.</summary>
        private static readonly (string Id, int Price)[] Products =
        {
            ("com.example.j.2ldk.1", 130),
            ("com.example.j.2ldk.2", 648),
            ("com.example.j.2ldk.3", 1166),
        };

        private static readonly string ResourceRoot = Path.Combine(AppContext.BaseDirectory, "resources");

        private static readonly FileExtensionContentTypeProvider ContentTypes = new FileExtensionContentTypeProvider();

        public static void Map(WebApplication app)
        {
            var contents = app.MapGroup("").RequireHost(Hosts.Contents);
            contents.MapGet("/mypage/top", MyPage);
            contents.MapGet("/shop/top", Shop);
            contents.MapGet("/shop/result", ShopResult);
            contents.MapGet("/history/buy", History);
            contents.MapGet("/page/help", () => Http.Page("遊び方", "<p>上司と2LDKの遊び方です。</p>"));
            contents.MapGet("/caution/error", () => Http.Page("エラー", "<p>通信エラーが発生しました。</p>"));
            contents.MapGet("/tutorial/bonus", () => Http.Page("チュートリアル報酬", "<p>チュートリアル完了の報酬を受け取りました。</p>"));
            contents.MapGet("/nativeapp/regist_ad_id", RegisterAdId);
            contents.MapGet("/nativeapp/register_location", () => Http.Json(new { result = 1 }));
            contents.MapGet("/nativeapp/set_device_token", SetDeviceToken);

            // The local environment's top URL is the contents host itself (EnvironmentResolver.ResolveTopUrl).
            app.MapGet("/", MyPage).RequireHost(Hosts.ContentsLocal);
            app.MapGet("/{**path}", ResourceFile).RequireHost(Hosts.Contents.Append(Hosts.Images).ToArray());
        }

        private static IResult MyPage(HttpContext context)
        {
            var host = context.Request.Scheme + "://" + context.Request.Host.Host;
            return Http.Page("マイページ",
                $"<ul>\n<li><a href=\"{host}/shop/top\">ショップ</a></li>\n"
                + $"<li><a href=\"{host}/page/help\">遊び方</a></li>\n"
                + $"<li><a href=\"{host}/history/buy\">購入履歴</a></li>\n"
                + $"<li><a href=\"{host}/tutorial/bonus\">チュートリアル報酬</a></li>\n</ul>\n"
                + NativeCalls(host));
        }

        /// <summary>The page's native calls (JS API and link API), as its scripts would make them.</summary>
        private static string NativeCalls(string host)
        {
            var calls = new[]
            {
                "appcall://Bgm/Play?params={\"audioName\":\"mypage\"}&callback=onBgm",
                "appcall://Se/Play?params={\"audioName\":\"tap\"}",
                "appcall://Bgm/Stop?params={\"fadeOut\":false}",
                "appcall://Movie/Play?params={\"movie_type\":1}",
                "appcall://Support/Open",
                "appcall://Cache/Clear",
                "appcall://LocalNotification/Set?params={\"message\":\"お部屋で上司が待っています\",\"delay\":5,\"type\":1}",
                "appcall://Product/ItemLoadDetails?params={\"itemList\":[\"com.example.j.2ldk.1\"]}&callback=onItems",
                $"appcall://Image/Save?params={{\"image_url\":\"{host}/img/sample.png\"}}",
                $"link:app_control@url={host}/page/help",
            };
            return "<ul>\n" + string.Concat(calls.Select(c => $"<li><a href=\"{Http.Encode(c)}\">{Http.Encode(c)}</a></li>\n")) + "</ul>";
        }

        /// <summary>Each product links to the app's charge request with a new u_charge_info_id.</summary>
        private static IResult Shop()
        {
            var links = Products.Select(p =>
                $"<li><a href=\"http://torritia/chargeRequest?u_charge_info_id={RandomNumberGenerator.GetHexString(16, true)}&product_id={p.Id}\">"
                + $"{p.Id} ({p.Price}円)</a></li>");
            return Http.Page("ショップ", "<ul>\n" + string.Join("\n", links) + "\n</ul>");
        }

        private static IResult ShopResult(HttpContext context)
        {
            var query = context.Request.Query;
            var message = query["result"] == "1" || query["result"] == "5" ? "購入が完了しました。" : "購入できませんでした。";
            return Http.Page("購入結果",
                $"<p>{message}</p>\n<p>charge_id: {Http.Encode(query["charge_id"])} result: {Http.Encode(query["result"])}</p>");
        }

        /// <summary>The purchases of the session's member (JSG_LOGIN_SESSION sent to this host).</summary>
        private static IResult History(HttpContext context, GameState state)
        {
            var member = Http.SessionMember(context, state);
            if (member == null)
            {
                return Http.Page("購入履歴", "<p>購入履歴はここに表示されます。</p>");
            }
            var rows = state.PurchasesOf(member.SnsId)
                .Select(p => $"<li>{Http.Encode(p.ProductId)} (注文番号 {Http.Encode(p.OrderId)})</li>");
            return Http.Page("購入履歴", "<ul>\n" + string.Join("\n", rows) + "\n</ul>");
        }

        /// <summary>Records sns_id, accd, terminal_key and install_date; result 0 without sns_id or accd.</summary>
        private static IResult RegisterAdId(HttpContext context, GameState state)
        {
            var query = context.Request.Query;
            string snsId = query["sns_id"];
            string accd = query["accd"];
            if (string.IsNullOrEmpty(snsId) || string.IsNullOrEmpty(accd))
            {
                return Http.Json(new { result = 0 });
            }
            var installDate = System.Net.WebUtility.UrlDecode(query["install_date"]);
            state.RegisterAdId(new AdIdRegistration(snsId, accd, query["terminal_key"], installDate));
            return Http.Json(new { result = 1 });
        }

        private static IResult SetDeviceToken(HttpContext context, GameState state)
        {
            var query = context.Request.Query;
            string token = query["device_token_id"];
            string snsId = query["sns_id"];
            if (string.IsNullOrEmpty(token) || string.IsNullOrEmpty(snsId))
            {
                return Http.Json(new { result = 0 });
            }
            state.SetDeviceToken(snsId, token);
            return Http.Json(new { result = 1 });
        }

        /// <summary>A file under resources/ (e.g. audio/bgm/title.m4a); 404 for anything else.</summary>
        private static IResult ResourceFile(string path)
        {
            var root = Path.GetFullPath(ResourceRoot) + Path.DirectorySeparatorChar;
            var file = Path.GetFullPath(Path.Combine(root, path ?? string.Empty));
            if (!file.StartsWith(root, StringComparison.Ordinal) || !File.Exists(file))
            {
                return Results.NotFound();
            }
            if (!ContentTypes.TryGetContentType(file, out var contentType))
            {
                contentType = "application/octet-stream";
            }
            return Results.File(file, contentType);
        }
    }
}
