using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Android.Webkit;
using Core.Net;
using Domain;
using Domain.BL.Api;
using Domain.BL.Api.Torritia;
using Tests.Core;
using Xunit;

namespace Tests.Platform
{
    [Collection("App")]
    public class CookieTests
    {
        [Fact]
        public async Task CookiesPassBetweenTheHttpClientAndTheWebView()
        {
            var token = Guid.NewGuid().ToString("N");
            using (var server = new Listener((c, n) =>
            {
                c.Response.Headers.Add("Set-Cookie", $"{c.Request.Url.AbsolutePath.Trim('/')}={token}; Path=/");
                Listener.Send(c, 200, "<title>page</title>");
            }))
            {
                // a cookie set in a WebView load is in the WebView's store and goes with the app's requests
                await LoadAsync(new Uri(server.Root, "web"));
                Assert.Contains(Resolver.WebViewCookieService.GetCookies(server.Root), c => c.Name == "web" && c.Value == token);
                await AppHost.RunOnMainAsync(() =>
                {
                    var condition = new GameHttpCondition(new Uri(server.Root, "api"));
                    condition.SetContentsCookie();
                    return new TorritiaHttpClient(condition).RequestAsStringAsync();
                });
                Assert.Contains($"web={token}", server.Requests.Last().Cookie);

                // a cookie the app's request got, handed to the WebView's store, goes with the WebView's loads
                var client = new TorritiaHttpClient(new HttpCondition(new Uri(server.Root, "http")));
                await client.RequestAsStringAsync();
                var domainCookies = new DomainCookies(server.Root);
                domainCookies.Add(client.GetCookies().OfType<Cookie>().Single());
                Resolver.WebViewCookieService.SetCookie(domainCookies);
                await LoadAsync(new Uri(server.Root, "page"));
                Assert.Contains($"http={token}", server.Requests.Last().Cookie);
            }
        }

        static async Task LoadAsync(Uri url)
        {
            var client = new Client();
            await AppHost.RunOnMainAsync(async () =>
            {
                var view = new WebView(AppHost.App);
                view.SetWebViewClient(client);
                view.LoadUrl(url.AbsoluteUri);
            });
            Assert.Equal(url.AbsoluteUri, await client.Finished.Task.WaitAsync(TimeSpan.FromSeconds(10)));
        }

        sealed class Client : WebViewClient
        {
            public readonly TaskCompletionSource<string> Finished = new TaskCompletionSource<string>();

            public override void OnPageFinished(WebView view, string url) => Finished.TrySetResult(url);

            public override void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl)
                => Finished.TrySetException(new Exception($"{errorCode} {description}"));
        }
    }
}
