// Stand-in for the game's servers: the Torritia platform and the game's contents server, told apart by host.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Server
{
    /// <summary>
    /// Builds the server. The app reaches it through http_proxy and https_proxy, so requests keep the real host names.
    /// </summary>
    public static class GameServer
    {
        public const string DefaultUrl = "http://127.0.0.1:5080";

        /// <summary>The https hosts' certificate is written here (PEM), for the app's SSL_CERT_FILE.</summary>
        public const string DefaultCertFile = "server-cert.pem";

        /// <summary>
        /// Builds the app from args (e.g. "--urls", "http://127.0.0.1:0", "--LatestVersion", "1.1", "--CertFile", "a.pem")
        /// without starting it.
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            if (string.IsNullOrEmpty(builder.Configuration["urls"]))
            {
                builder.WebHost.UseUrls(DefaultUrl);
            }
            var certificate = Tunnel.CreateCertificate(Hosts.ContentsProduction, Hosts.TorritiaProduction, Hosts.Images);
            File.WriteAllText(builder.Configuration["CertFile"] ?? DefaultCertFile, certificate.ExportCertificatePem());
            builder.WebHost.ConfigureKestrel(options => options.ConfigureEndpointDefaults(listen => listen.Use(Tunnel.Over(certificate))));
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            builder.Services.AddSingleton(ServerSettings.From(builder.Configuration));
            builder.Services.AddSingleton<GameState>();

            var app = builder.Build();
            app.Use(async (context, next) =>
            {
                await next();
                var request = context.Request;
                Console.WriteLine($"[server] {request.Method} {request.Host.Host} {request.Path} {context.Response.StatusCode}");
            });
            TorritiaEndpoints.Map(app);
            ContentsEndpoints.Map(app);
            return app;
        }
    }

    /// <summary>
    /// The host names of the game's servers (see the app's EnvironmentResolver).
    /// </summary>
    internal static class Hosts
    {
        public const string TorritiaProduction = "pf.portal.example";

        public const string TorritiaTest = "pf.portal.test.example";

        public const string ContentsProduction = "2ldk.contents.example";

        public const string ContentsTest = "2ldk.contents-test.example";

        public const string ContentsLocal = "2ldk.contents-local.example";

        public const string Images = "2ldk.img.contents.example";

        public static readonly string[] Torritia = { TorritiaProduction, TorritiaTest };

        public static readonly string[] Contents = { ContentsProduction, ContentsTest, ContentsLocal };

        /// <summary>The contents host of the same environment as this Torritia host.</summary>
        public static string ContentsOf(HttpRequest request)
        {
            return string.Equals(request.Host.Host, TorritiaProduction, StringComparison.OrdinalIgnoreCase)
                ? ContentsProduction
                : ContentsTest;
        }

        /// <summary>The page the app opens first after a login: contents/mypage/top, by the request's scheme.</summary>
        public static string TopUrl(HttpRequest request)
        {
            return $"{request.Scheme}://{ContentsOf(request)}/mypage/top";
        }
    }

    /// <summary>
    /// Small helpers for reading requests and writing answers.
    /// </summary>
    internal static class Http
    {
        public const string SessionCookie = "JSG_LOGIN_SESSION";

        /// <summary>JSON as written by hand: ampersands and Japanese text stay as they are.</summary>
        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        };

        /// <summary>The form body of a POST (empty for other requests).</summary>
        public static async Task<IFormCollection> FormAsync(HttpContext context)
        {
            return context.Request.HasFormContentType ? await context.Request.ReadFormAsync() : FormCollection.Empty;
        }

        /// <summary>The member of the first known JSG_LOGIN_SESSION cookie the request carries, or null.</summary>
        public static Member SessionMember(HttpContext context, GameState state)
        {
            var values = context.Request.Headers.Cookie
                .SelectMany(header => header.Split(';'))
                .Select(part => part.Split('=', 2))
                .Where(pair => pair.Length == 2 && pair[0].Trim() == SessionCookie)
                .Select(pair => pair[1].Trim());
            return values.Select(state.FindBySession).FirstOrDefault(member => member != null);
        }

        /// <summary>Starts a session for the member and sets its cookie on this host.</summary>
        public static void StartSession(HttpContext context, GameState state, Member member)
        {
            context.Response.Cookies.Append(SessionCookie, state.CreateSession(member), new CookieOptions { Path = "/" });
        }

        public static IResult Json(object value)
        {
            return Results.Text(JsonSerializer.Serialize(value, JsonOptions), "application/json");
        }

        /// <summary>A redirect answer: 302 to http://torritia/{name}Response with the pairs as its query.</summary>
        public static IResult Redirect(string name, params (string Key, string Value)[] query)
        {
            var pairs = query.Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value ?? string.Empty));
            return Results.Redirect($"http://torritia/{name}Response?{string.Join("&", pairs)}");
        }

        /// <summary>A redirect answer whose send_data query parameter is the value as JSON text.</summary>
        public static IResult RedirectSendData(string name, object value)
        {
            return Redirect(name, ("send_data", JsonSerializer.Serialize(value, JsonOptions)));
        }

        /// <summary>An HTML page; the body is HTML, the title is encoded.</summary>
        public static IResult Page(string title, string body)
        {
            var encoded = Encode(title);
            var html = "<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>" + encoded + "</title></head>\n"
                + "<body><h1>" + encoded + "</h1>\n" + body + "\n</body></html>\n";
            return Results.Content(html, "text/html; charset=utf-8");
        }

        public static string Encode(string text)
        {
            return WebUtility.HtmlEncode(text);
        }
    }
}
