using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Com.Android.Vending.Billing;
using Domain;
using Domain.BL.Charge;
using Domain.BL.Game;
using Microsoft.Extensions.DependencyInjection;
using Server;
using Xunit;

namespace Tests.Platform
{
    [Collection("App")]
    public class ChargeTests
    {
        static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);
        readonly GameState server = TestHost.Server.Services.GetRequiredService<GameState>();
        readonly string chargeId = Guid.NewGuid().ToString("N");

        // the front activity, passing its results to the app as 005's ActivityBase does
        sealed class HostActivity : Activity
        {
            protected override void OnCreate(Bundle savedInstanceState) => Xamarin.Forms.Forms.Init(this, savedInstanceState);

            protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
                => Service.Droid.App.NotifyActivityResult(this, requestCode, (int)resultCode, data);
        }

        public ChargeTests()
        {
            AppHost.RunOnMainAsync(async () =>
            {
                if (Xamarin.Forms.Forms.Context == null) new Instrumentation().CallActivityOnCreate(new HostActivity(), null);
                if (GameRegistry.Setting == null) await new GameStartTask().RunAsync();
                while (!Resolver.ChargeRequestService.CanPayment) await Task.Delay(10);
            }).Wait(Timeout);
        }

        [Fact]
        public async Task PaidPurchaseIsReportedAndConsumed()
        {
            PlayStore.PayNextPurchase();
            var reflector = await RequestAsync("com.example.j.2ldk.1");
            Assert.True(reflector.IsSuccessful);
            Assert.True(await HeldAsync("com.example.j.2ldk.1"));

            var reflection = await AppHost.RunOnMainAsync(reflector.ReflectAsync);
            Assert.Equal(ChargeReflectionStatus.Success, reflection.Status);
            Assert.Contains(server.Purchases, p => p.ChargeId == chargeId && p.ProductId == "com.example.j.2ldk.1");
            Assert.False(await HeldAsync("com.example.j.2ldk.1"));
        }

        [Fact]
        public async Task UnpaidPurchaseEndsCancelled()
        {
            var store = AppHost.Output.WaitForLineAsync(line => line == "[store] purchase ハート 25個 ¥648", Timeout);
            var reflector = await RequestAsync("com.example.j.2ldk.2");
            await store;
            Assert.False(reflector.IsSuccessful);
            Assert.False(reflector.ShoudConfirmStoreCacheOnError);

            var reflection = await AppHost.RunOnMainAsync(reflector.ReflectAsync);
            Assert.Equal(ChargeReflectionStatus.Canceled, reflection.Status);
            Assert.DoesNotContain(server.Purchases, p => p.ChargeId == chargeId);
            Assert.False(await HeldAsync("com.example.j.2ldk.2"));
        }

        static async Task<bool> HeldAsync(string productId) => (await Resolver.ProductGetService.Get(productId)).ExistsConsumable;

        async Task<IChargeReflector> RequestAsync(string productId)
        {
            var received = new TaskCompletionSource<IChargeReflector>();
            EventHandler<ChargeReceiveResponseEventArgs> handler = (s, e) => received.TrySetResult(e.ChargeReflector);
            Resolver.ChargeRequestService.OnReceiveResponse += handler;
            await AppHost.RunOnMainAsync(() => Resolver.ChargeRequestService.RequestAsync(new ChargeRequest { ChargeId = chargeId, ProductId = productId }));
            var reflector = await received.Task.WaitAsync(Timeout);
            Resolver.ChargeRequestService.OnReceiveResponse -= handler;
            Assert.Equal((chargeId, productId), (reflector.ChargeId, reflector.ProductId));
            return reflector;
        }
    }
}
