// Stand-in for the game's servers: the Torritia platform (login, sessions, versions, popups, transfer, charge).
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace Server
{
    /// <summary>
    /// The Torritia endpoints: the app's API under /android_app/, the charge result and the support pages.
    /// </summary>
    internal static class TorritiaEndpoints
    {
        private static readonly Dictionary<string, string> SupportPages = new Dictionary<string, string>
        {
            ["/contact/showTopContact"] = "お問い合わせ",
            ["/agreement/listDeviceAvailable"] = "動作環境",
            ["/agreement/showRules"] = "利用規約",
            ["/agreement/showCommercialTransaction"] = "特定商取引法に基づく表記",
            ["/agreement/showPrivacyPolicy"] = "プライバシーポリシー",
        };

        public static void Map(WebApplication app)
        {
            var api = app.MapGroup("/android_app").RequireHost(Hosts.Torritia);
            api.MapMethods("/appVersionCheck", new[] { "GET", "POST" }, AppVersionCheck);
            api.MapPost("/maintenance_check", MaintenanceCheck);
            api.MapPost("/appStartingNotify", AppStartingNotify);
            api.MapPost("/terminalRegistRequest", TerminalRegist);
            api.MapPost("/session_check", SessionCheck);
            api.MapPost("/gameStartRequest", GameStart);
            api.MapPost("/recovery_confirm_request", RecoveryConfirm);
            api.MapPost("/recovery_request", Recovery);
            api.MapPost("/pop_up_request", PopupRequest);
            api.MapPost("/pop_up_display", (Delegate)PopupDisplay); // as a Delegate, so its IResult is written
            api.MapGet("/transferTop", TransferTop);
            api.MapGet("/transferStartRequest", TransferStart);
            api.MapGet("/transferLogin", TransferLogin);

            var pages = app.MapGroup("").RequireHost(Hosts.Torritia);
            pages.MapPost("/charge/chargeResponse", ChargeResponse);
            foreach (var page in SupportPages)
            {
                pages.MapGet(page.Key, () => Http.Page(page.Value, "<p>" + Http.Encode(page.Value) + "のページです。</p>"));
            }
        }

        private static IResult AppVersionCheck(ServerSettings settings)
        {
            return Http.Redirect("appVersionCheck",
                ("status", "0"),
                ("version", settings.LatestVersion),
                ("update_type", settings.UpdateType.ToString()),
                ("browser_version", settings.BrowserVersion));
        }

        private static IResult MaintenanceCheck(ServerSettings settings)
        {
            return Http.Json(new { status = settings.Maintenance ? 1 : 0 });
        }

        private static IResult AppStartingNotify(HttpContext context, GameState state)
        {
            var member = Http.SessionMember(context, state);
            return Http.Json(new { sns_id = member?.SnsId ?? string.Empty, log_flag = "1" });
        }

        /// <summary>Keeps terminal_key as the phone identifier key of the session's member.</summary>
        private static async Task<IResult> TerminalRegist(HttpContext context, GameState state)
        {
            var form = await Http.FormAsync(context);
            var member = Http.SessionMember(context, state);
            if (member == null)
            {
                return Http.Redirect("terminalRegist", ("status", "3"));
            }
            state.SetPhoneIdentifierKey(member, form["terminal_key"]);
            return Http.Redirect("terminalRegist", ("status", "0"));
        }

        /// <summary>call_kind 0: is the session a member's; call_kind 1: the transfer finished.</summary>
        private static async Task<IResult> SessionCheck(HttpContext context, GameState state)
        {
            var form = await Http.FormAsync(context);
            var member = Http.SessionMember(context, state);
            if (form["call_kind"] == "1")
            {
                return Http.Json(new { status = 0 });
            }
            return Http.Json(new { status = 0, member_status = member != null ? 1 : 0 });
        }

        /// <summary>A new member with a new session.</summary>
        private static async Task<IResult> GameStart(HttpContext context, GameState state)
        {
            var form = await Http.FormAsync(context);
            var member = state.CreateMember(form["phone_identifier_key"]);
            Http.StartSession(context, state, member);
            return Http.Redirect("gameStart",
                ("status", "0"),
                ("sns_id", member.SnsId),
                ("call_back", Hosts.TopUrl(context.Request)));
        }

        /// <summary>confirm_status 0 when a member holds the phone key (the API's flag is reversed).</summary>
        private static async Task<IResult> RecoveryConfirm(HttpContext context, GameState state)
        {
            var form = await Http.FormAsync(context);
            var member = state.FindByPhoneIdentifierKey(form["phone_identifier_key"]);
            return member != null
                ? Http.RedirectSendData("recoveryConfirm", new { status = 0, confirm_status = 0, sns_id = member.SnsId })
                : Http.RedirectSendData("recoveryConfirm", new { status = 0, confirm_status = 1, sns_id = "0" });
        }

        /// <summary>Logs in the member holding the phone key.</summary>
        private static async Task<IResult> Recovery(HttpContext context, GameState state)
        {
            var form = await Http.FormAsync(context);
            var member = state.FindByPhoneIdentifierKey(form["phone_identifier_key"]);
            if (member == null)
            {
                return Http.RedirectSendData("recovery", new { status = 0, recovery_status = 0 });
            }
            Http.StartSession(context, state, member);
            var topUrl = Uri.EscapeDataString(Hosts.TopUrl(context.Request));
            return Http.RedirectSendData("recovery", new { status = 0, recovery_status = 1, sns_id = member.SnsId, call_back = topUrl });
        }

        private static IResult PopupRequest(HttpContext context, GameState state, ServerSettings settings)
        {
            return Http.SessionMember(context, state) != null
                ? Http.RedirectSendData("popUp", new { status = 0, pop_up_id = settings.PopupIds })
                : Http.RedirectSendData("popUp", new { status = 3 });
        }

        private static async Task<IResult> PopupDisplay(HttpContext context)
        {
            var form = await Http.FormAsync(context);
            var id = Http.Encode(form["pop_up_id"]);
            return Http.Page("お知らせ " + form["pop_up_id"], $"<p>お知らせ {id} の内容です。</p>");
        }

        /// <summary>Shows the member's transfer ID (sns_id) and password.</summary>
        private static IResult TransferTop(HttpContext context, GameState state)
        {
            var member = Http.SessionMember(context, state);
            if (member == null)
            {
                return Http.Page("データ引き継ぎ", "<p>ログインしてください。</p>");
            }
            var password = state.TransferPasswordOf(member);
            return Http.Page("データ引き継ぎ",
                $"<p>引き継ぎID: <span id=\"transfer_id\">{member.SnsId}</span></p>\n"
                + $"<p>パスワード: <span id=\"password\">{password}</span></p>");
        }

        /// <summary>The form that sends a transfer ID and password to transferLogin.</summary>
        private static IResult TransferStart(HttpContext context)
        {
            var target = $"{context.Request.Scheme}://{context.Request.Host.Host}/android_app/transferLogin";
            return Http.Page("データ引き継ぎ",
                $"<p>引き継ぎIDとパスワードを {target}?transfer_id=ID&password=パスワード に送ってください。</p>\n"
                + "<form method=\"get\" action=\"/android_app/transferLogin\">\n"
                + "<input type=\"text\" name=\"transfer_id\">\n"
                + "<input type=\"password\" name=\"password\">\n"
                + "<input type=\"submit\" value=\"引き継ぐ\">\n"
                + "</form>");
        }

        /// <summary>Logs in the member whose transfer ID and password match.</summary>
        private static IResult TransferLogin(HttpContext context, GameState state)
        {
            var query = context.Request.Query;
            var member = state.FindBySnsId(query["transfer_id"]);
            string password = query["password"];
            if (member == null || member.TransferPassword == null || member.TransferPassword != password)
            {
                return Http.Redirect("transferStart", ("status", "3"));
            }
            Http.StartSession(context, state, member);
            return Http.Redirect("transferStart",
                ("status", "0"),
                ("sns_id", member.SnsId),
                ("call_back", Hosts.TopUrl(context.Request)));
        }

        /// <summary>
        /// The store's result for a charge: result 1 Success, 2 Canceled, 3 AbnormalEnd, 4 SystemError,
        /// 5 Granted, 6 InvalidToken.
        /// </summary>
        private static async Task<IResult> ChargeResponse(HttpContext context, GameState state)
        {
            var form = await Http.FormAsync(context);
            string chargeId = form["u_charge_info_id"];
            string productId = form["product_id"];
            var member = Http.SessionMember(context, state);
            var status = int.TryParse(form["status"], out var value) ? value : -1;
            int result;
            if (member == null)
            {
                result = 4;
            }
            else if (status == 1)
            {
                result = 2;
            }
            else if (status != 0)
            {
                result = 3;
            }
            else
            {
                var (orderId, purchasedId) = ReadPurchaseData(form["purchase_data"]);
                if (string.IsNullOrEmpty(orderId) || purchasedId == null || purchasedId != productId)
                {
                    result = 6;
                }
                else
                {
                    result = state.RecordPurchase(new Purchase(member.SnsId, chargeId, productId, orderId)) ? 1 : 5;
                }
            }
            var callBack = $"{context.Request.Scheme}://{Hosts.ContentsOf(context.Request)}/shop/result"
                + $"?charge_id={Uri.EscapeDataString(chargeId ?? string.Empty)}&result={result}";
            return Http.Json(new { result, call_back = callBack });
        }

        /// <summary>orderId and productId of Google Play's INAPP_PURCHASE_DATA; nulls when it does not parse.</summary>
        private static (string OrderId, string ProductId) ReadPurchaseData(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return (null, null);
            }
            try
            {
                using var document = JsonDocument.Parse(json);
                var root = document.RootElement;
                return (Text(root, "orderId"), Text(root, "productId"));
            }
            catch (JsonException)
            {
                return (null, null);
            }
        }

        private static string Text(JsonElement element, string name)
        {
            return element.ValueKind == JsonValueKind.Object
                && element.TryGetProperty(name, out var value)
                && value.ValueKind == JsonValueKind.String
                ? value.GetString()
                : null;
        }
    }
}
