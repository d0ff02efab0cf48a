using System.Threading;

using Android.App;

using Domain;
using Domain.BL.Ad;
using Domain.BL.Api.Torritia;
using Domain.BL.Charge;
using Domain.BL.Image;
using Domain.BL.Log;
using Domain.BL.Net;
using Domain.BL.Notification;
using Domain.BL.Notification.Local;
using Domain.BL.Notification.Remote;
using Domain.BL.Sound;
using Domain.BL.User;
using Domain.Config;
using Domain.Config.Ad;

using Service.Droid.Ad;
using Service.Droid.Api;
using Service.Droid.Charge;
using Service.Droid.Charge.InAppBilling;
using Service.Droid.Image;
using Service.Droid.Log;
using Service.Droid.Net;
using Service.Droid.Notification;
using Service.Droid.Notification.Local;
using Service.Droid.Notification.Remote;
using Service.Droid.Sound;
using Service.Droid.User;

namespace Service.Droid
{
    /// <summary>
    /// Android版の各サービスを渡す
    /// </summary>
    public class ServiceResolver : IServiceResolver
    {
        public ServiceResolver()
        {
            var context = Application.Context;
            var device = new DeviceService(context);
            var billing = new InAppBillingHandler(context);

            this.DeviceInfoService = device;
            this.SoundStatus = new SoundStatus(context, device);
            this.ProductGetService = new ProductGetService(billing);
            this.ChargeRequestService = new ChargeRequestService(billing);
        }

        public IAppConfig AppConfig => Config.AppConfig.Instance;

        public IAppliInfoService AppliInfoService { get; } = new AppliInfoService();

        public IDeviceService DeviceInfoService { get; }

        public ITorritiaHttpClientResultGetter CreateTorritiaHttpClientResultGetter(TorritiaHttpClient client, CancellationToken ct = default(CancellationToken))
            => new TorritiaHttpClientResultGetter(client, ct);

        public IWebViewCookieService CookieService { get; } = new WebViewCookieService();

        public IDeviceTokenService DeviceTokenService { get; } = new DeviceTokenService(new PushNotificationListener());

        public IProductGetService ProductGetService { get; }

        public IChargeRequestService ChargeRequestService { get; }

        public IChargeRepository ChargeRepository { get; } = new ChargeRepository();

        public ILogging Logging { get; } = new Logging();

        /// <summary>
        /// 呼ぶたびに新しいプレイヤー (BGMとSEがそれぞれ持つ)
        /// </summary>
        public IAudioPlayer AudioPlayer => new AudioPlayer();

        public ISoundStatus SoundStatus { get; }

        public INotificationField NotificationField { get; } = new NotificationField();

        public IImageSave ImageSave { get; } = new ImageSave();

        public IAdjustProvider AdjustProvider => Ad.AdjustProvider.Instance;

        public IAdjustTokenConfig AdjustTokenConfig => Config.AdjustTokenConfig.Instance;

        public IAdjustEventProvider CreateAdjustEventProvider(string tokenId) => new AdjustEventProvider(tokenId);

        public IAdIdGetService AdIdGetService => new AdIdGetService();

        public ILocalNotification LocalNotification { get; } = new LocalNotification();
    }
}
