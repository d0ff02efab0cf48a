using System.Threading;
using Domain.Config;
using Domain.Config.Ad;
using Domain.BL.Api.Torritia;
using Domain.BL.Notification;
using Domain.BL.Notification.Remote;
using Domain.BL.Notification.Local;
using Domain.BL.User;
using Domain.BL.Net;
using Domain.BL.Charge;
using Domain.BL.Sound;
using Domain.BL.Log;
using Domain.BL.Image;
using Domain.BL.Ad;

namespace Domain {
    /// <summary>
    /// Groups the services and factories the domain layer needs, from config and device info to ads
    /// and notifications.
    /// </summary>
    public interface IServiceResolver {
        IAppConfig AppConfig { get; }

        /// <summary>
        /// Gets the app liinfo.
        /// </summary>
        /// <value>The app liinfo.</value>
        IAppliInfoService AppliInfoService { get; }
        IDeviceService DeviceInfoService { get; }
        /// <summary>
        /// A factory rather than a property: each call takes its own client and cancellation token,
        /// which defaults to none.
        /// </summary>
        ITorritiaHttpClientResultGetter CreateTorritiaHttpClientResultGetter(TorritiaHttpClient client, CancellationToken ct = default(CancellationToken));
        IWebViewCookieService CookieService { get; }
        IDeviceTokenService DeviceTokenService { get; }
        IProductGetService ProductGetService { get; }
        IChargeRequestService ChargeRequestService { get; }
        IChargeRepository ChargeRepository { get; }
        ILogging Logging { get;}
        IAudioPlayer AudioPlayer { get; }
        ISoundStatus SoundStatus { get; }
        INotificationField NotificationField { get; }

        IImageSave ImageSave { get; }

        /// <summary>
        /// Ad analytic provider.
        /// </summary>
        /// <value>Ad analytic i/f.</value>
        IAdjustProvider AdjustProvider { get; }

        /// <summary>
        /// Ad analytic token config.
        /// </summary>
        /// <value>Ad analytic token.</value>
        IAdjustTokenConfig AdjustTokenConfig { get; }

        /// <summary>
        /// Create an event provider for the specified token.
        /// </summary>
        /// <param name="tokenId">Token id.</param>
        IAdjustEventProvider CreateAdjustEventProvider(string tokenId);
        /// <summary>
        /// Extended by SaveAdIdIfNeeded, which stores the "accd" query value of a URI.
        /// </summary>
        IAdIdGetService AdIdGetService { get; }
        ILocalNotification LocalNotification { get; }
    }
}
