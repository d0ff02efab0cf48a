/*
 * Static service locator for the domain layer. Initialize stores one IServiceResolver, and each
 * service property or factory method forwards to it, so all of them depend on Initialize having
 * run. It also relays lifecycle, movie, cache-clear and image-save notifications as static events,
 * which are raised by calling the matching On method. Each On method checks for subscribers before
 * raising its event.
 */
using System;
using Domain.Config;
using Domain.BL.Api.Torritia;
using System.Threading;
using Domain.BL.User;
using Domain.BL.Log;
using Domain.BL.Net;
using Domain.BL.Charge;
using Domain.BL.Notification.Local;
using Domain.BL.Sound;
using Domain.BL.Image;
using Domain.BL.Ad;
using Domain.BL.Notification;
using Domain.BL.Notification.Remote;

namespace Domain
{
	public static class Resolver
	{
		private static IServiceResolver resolver;

		private static ILogging logging;

		public static void Initialize(IServiceResolver resolver)
		{
			// A second call with a non-null resolver already set throws InvalidOperationException.
			// Passing null leaves the resolver unset, so a later call still succeeds.
			if (Resolver.resolver != null)
			{
				throw new InvalidOperationException (string.Format("{0} has initialized!", "Resolver"));
			}

			Resolver.resolver = resolver;
		}

		public static event EventHandler Resume;

		public static void OnResume(object sender, EventArgs e)
		{
			if (Resume != null)
			{
				Resume (sender, e);
			}
		}

		public static event EventHandler Sleep;

		public static void OnSleep(object sender, EventArgs e)
		{
			// GameRegistry subscribes to Sleep here so that user options are saved when it fires.
			if (Sleep != null)
			{
				Sleep (sender, e);
			}
		}

		public static IAppConfig AppConfig
		{
			// Throws NullReferenceException if read before Initialize, like every other forwarding
			// member.
			get { return resolver.AppConfig; }
		}

		public static ITorritiaHttpClientResultGetter CreateTorritiaHttpClientResultGetter(TorritiaHttpClient client, CancellationToken ct = default(CancellationToken))
		{
			return resolver.CreateTorritiaHttpClientResultGetter(client, ct);
		}

		public static IAppliInfoService AppliInfo
		{
			get { return resolver.AppliInfoService; }
		}

		public static IDeviceService Device
		{
			get { return resolver.DeviceInfoService;}
		}

		public static IWebViewCookieService WebViewCookieService
		{
			get { return resolver.CookieService;}
		}

		public static IProductGetService ProductGetService
		{
			get { return resolver.ProductGetService;}
		}

		public static IDeviceTokenService DeviceTokenService
		{
			get { return resolver.DeviceTokenService; }
		}

		public static IChargeRequestService ChargeRequestService
		{
			get { return resolver.ChargeRequestService; }
		}

		public static IChargeRepository ChargeRepository
		{
			get { return resolver.ChargeRepository; }
		}


		public static ILogging Logging
		{
			get
			{
				// Only Logging caches its result. The first non-null value from the resolver is
				// kept and returned on later reads; a null result is not kept, so the resolver is
				// asked again next time.
				if (logging == null)
				{
					logging = resolver.Logging;
				}
				return logging;
			}
		}

		public static IAudioPlayer AudioPlayer
		{
			get { return resolver.AudioPlayer; }
		}

		public static ISoundStatus SoundStatus
		{
			get { return resolver.SoundStatus; }
		}

        /// <summary>
        /// Public static field set true by OnMoviePlay and false by OnMovieFinished before the
        /// event fires, so handlers already see the new value.
        /// </summary>
        public static bool IsMoviePlay;

        public static event EventHandler MoviePlay;

		public static void OnMoviePlay(object sender, EventArgs e)
		{
		    IsMoviePlay = true;
            if (MoviePlay != null)
			{
				MoviePlay (sender, e);
			}
		}

		public static event EventHandler MovieFinished;

		public static void OnMovieFinished(object sender, EventArgs e)
		{
		    IsMoviePlay = false;
            if (MovieFinished != null)
			{
				MovieFinished (sender, e);
			}
		}

		public static event EventHandler CacheCleared;

		public static void OnCacheCleared(object sender, EventArgs e)
		{
			if (CacheCleared != null)
			{
				CacheCleared (sender, e);
			}
		}

		public static INotificationField NotificationField
		{
			get { return resolver.NotificationField; }
		}

		internal static ILocalNotification LocalNotification
		{
			get { return resolver.LocalNotification; }
		}

		public static IImageSave ImageSave
		{
			get { return resolver.ImageSave; }
		}

		public static event EventHandler<HandleImageEventArgs> ImageSaveFinish;

		/// <summary>
		/// Passes the caller's HandleImageEventArgs through unchanged to the ImageSaveFinish
		/// subscribers.
		/// </summary>
		public static void OnImageSaveFinish(object sender, HandleImageEventArgs e)
		{
			if (ImageSaveFinish != null)
			{
				ImageSaveFinish (sender, e);
			}
		}

		internal static IAdjustProvider Adjust {
			get {
				return resolver.AdjustProvider;
			}
		}

		internal static Domain.Config.Ad.IAdjustTokenConfig AdjustTokenConfig 
		{
			get {
				return resolver.AdjustTokenConfig;	
			}
		}

		internal static IAdjustEventProvider CreateAdjustEventProvider(string tokenId)
		{
			return resolver.CreateAdjustEventProvider (tokenId);
		}

		public static IAdIdGetService AdIdGetService
		{
			get { return resolver.AdIdGetService; }
		}
	}
}
