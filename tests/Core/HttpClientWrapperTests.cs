using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Core.Net;
using Domain.BL.Api.Torritia;
using Xunit;

namespace Tests.Core
{
    public class HttpClientWrapperTests
    {
        static RequestParameters Params() => new RequestParameters().Add("app_id", "7").Add("name", "上司 2LDK&x");

        [Fact]
        public async Task GetSendsParametersAsQuery()
        {
            using var server = new Listener((c, n) => Listener.Send(c, 200, "ok"));
            var parameters = new RequestParameters().Add("app_id", "7").Add("device_time", WebUtility.UrlEncode("2026-12-10 18:24:55"));
            var condition = new HttpCondition(new Uri(server.Root, "api?mode=a"), parameters); // values go as given (callers encode them)

            Assert.Equal("ok", await new HttpClientProvider(condition).Get().RequestAsStringAsync());

            var seen = Assert.Single(server.Requests);
            Assert.Equal("GET", seen.Method);
            var query = HttpUtility.ParseQueryString(new Uri(server.Root, seen.RawUrl).Query);
            Assert.Equal(new[] { "a", "7", "2026-12-10 18:24:55" }, new[] { query["mode"], query["app_id"], query["device_time"] });
        }

        [Fact]
        public async Task PostSendsParametersAsForm()
        {
            using var server = new Listener((c, n) => Listener.Send(c, 200, "ok"));
            var condition = new HttpCondition(new Uri(server.Root, "api"), Params());

            await new HttpClientProvider(condition).Post().RequestAsStringAsync();

            var seen = Assert.Single(server.Requests);
            Assert.Equal(("POST", "/api"), (seen.Method, seen.RawUrl));
            Assert.StartsWith("application/x-www-form-urlencoded", seen.ContentType);
            var form = HttpUtility.ParseQueryString(seen.Body);
            Assert.Equal(new[] { "7", "上司 2LDK&x" }, new[] { form["app_id"], form["name"] });
        }

        [Fact]
        public async Task CookiesGoOutAndSetCookieComesBack()
        {
            using var server = new Listener((c, n) =>
            {
                c.Response.AppendHeader("Set-Cookie", "JSG_LOGIN_SESSION=s3; path=/");
                Listener.Send(c, 200, "ok");
            });
            var condition = new HttpCondition(new Uri(server.Root, "login"))
            {
                Cookies = new CookieCollection { new Cookie("sid", "abc"), new Cookie("t", "1") }
            };
            var client = new HttpClientProvider(condition).Get();

            await client.RequestAsStringAsync();

            Assert.Equal("sid=abc; t=1", Assert.Single(server.Requests).Cookie);
            Assert.Equal("s3", client.GetCookies()["JSG_LOGIN_SESSION"]?.Value);
        }

        [Fact]
        public async Task RedirectIsNotFollowed()
        {
            using var server = new Listener((c, n) =>
            {
                c.Response.RedirectLocation = new Uri(c.Request.Url, "/result?status=0").AbsoluteUri;
                Listener.Send(c, n == 1 ? 302 : 200);
            });

            var location = await new TorritiaHttpClient(new HttpCondition(new Uri(server.Root, "api"))).Post().RequestAsRedirectUriAsync();

            Assert.Equal(new Uri(server.Root, "result?status=0"), location);
            Assert.Single(server.Requests);
        }

        [Fact]
        public async Task ServerErrorThrows()
        {
            using var server = new Listener((c, n) => Listener.Send(c, 500, "down"));
            var client = new HttpClientProvider(new HttpCondition(server.Root)).Get();

            await Assert.ThrowsAsync<HttpRequestException>(() => client.RequestAsStringAsync());
        }

        [Fact]
        public async Task RetriesAfterFailedSend()
        {
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            _ = Task.Run(async () =>
            {
                using (var first = await tcp.AcceptSocketAsync())
                {
                    await first.ReceiveAsync(new byte[4096]);
                    first.LingerState = new LingerOption(true, 0);
                }
                using var second = await tcp.AcceptSocketAsync();
                await second.ReceiveAsync(new byte[4096]);
                await second.SendAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 6\r\nConnection: close\r\n\r\nsecond"));
            });
            var condition = new HttpCondition(new Uri($"http://127.0.0.1:{((IPEndPoint)tcp.LocalEndpoint).Port}/")) { Retry = new RetrySetting(1) };

            try { Assert.Equal("second", await new HttpClientProvider(condition).Get().RequestAsStringAsync()); }
            finally { tcp.Stop(); }
        }
    }
}
