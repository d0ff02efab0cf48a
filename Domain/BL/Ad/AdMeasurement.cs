/*
 * Sends Adjust analytics events (install, wake-up, tutorial clear, purchase) and may open the
 * browser once to fetch an ad id. Two nullable flags hold state: null means they are not loaded
 * yet, SetFlags fills both from the stored AdvertisingPreference, and OnSleep writes them back.
 * The static constructor ties the resume and sleep hooks to this class, so those hooks only run
 * after the class is first used.
 */
#region

using System;
using System.Threading.Tasks;
using Core.Extensions;
using Domain.BL.AppliVersion;
using Domain.BL.Charge;
using Domain.BL.Preference;
using Domain.Config.Ad;
using Xamarin.Forms;

#endregion

namespace Domain.BL.Ad
{
    public static class AdMeasurement
    {
        /// <summary>
        /// Raised on the main thread right after the browser has been asked to open the ad-id URI.
        /// </summary>
        public static EventHandler OnLaunchBrowser;

        /// <summary>
        /// Whether the install event has been sent; null until SetFlags or OnInstalled sets it.
        /// </summary>
        private static bool? IsTruckInstalled { get; set; }

        /// <summary>
        /// Whether the ad-id browser launch is still pending; the getter is private so only this
        /// class reads it.
        /// </summary>
        public static bool? IsGetAdId { private get; set; }

        static AdMeasurement()
        {
            Resolver.Resume += (s, e) =>
                               {
                                   OnResume();
                               };
            Resolver.Sleep += (s, e) =>
                              {
                                  OnSleep();
                              };
        }

        /// <summary>
        /// Loads the flags on first use, then opens the browser only if the launch is still pending
        /// and the service reports that an ad id is needed for this update info.
        /// </summary>
        public static async Task BrowserLaunchIfNeeded(UpdateInfo updateInfo)
        {
            if (IsGetAdId == null)
            {
                await SetFlags();
            }

            if (!IsGetAdId.Value)
            {
                return;
            }
            // Cleared before the service check, so the launch is not tried again in this session,
            // and once OnSleep saves the flag it is not tried after a restart either.
            IsGetAdId = false;

            if (!Resolver.AdIdGetService.NeedsGetAdId(updateInfo))
            {
                return;
            }

            var uri = Resolver.AdIdGetService.GetBrowserLaunchUri();
            // Opening the URI and raising the event are posted to the UI thread.
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                                           {
                                               Xamarin.Forms.Device.OpenUri(uri);

                                               OnLaunchBrowser?.Invoke(new object(), EventArgs.Empty);
                                           });
        }

        public static void Initialize()
        {
            Resolver.Adjust.Initialize(Resolver.AdjustTokenConfig.AppToken);
        }

        /// <summary>
        /// Async void, so callers such as OnResume don't wait for it; the install token is tracked
        /// only while the flag is false, and then the flag is set to true.
        /// </summary>
        public static async void OnInstalled()
        {
            if (IsTruckInstalled == null)
            {
                await SetFlags();
            }
            // After SetFlags the flag always holds the stored bool, so only a stored true skips
            // tracking.
            if (IsTruckInstalled.HasValue)
            {
                if (IsTruckInstalled.Value)
                {
                    return;
                }
            }

            Resolver.Adjust.TrackEvent(Resolver.AdjustTokenConfig.InstallToken);
            IsTruckInstalled = true;
        }

        /// <summary>
        /// Looks up store details for the product and tracks a purchase event with its price when
        /// one is known.
        /// </summary>
        public static async Task OnPurchaced(string productId)
        {
            var product = await Resolver.ProductGetService.Get(productId);

            var info = GetAdProductInfo(product);

            Resolver.Adjust.TrackEvent(info);
        }

        public static void OnAppWillOpenUrl(Uri uri)
        {
            Resolver.Adjust.AppWillOpenUrl(uri);
        }

        /// <summary>
        /// Counts as a tutorial clear when the absolute URI starts with the contents base URL
        /// followed by the tutorial-clear path, so any query or longer path after that prefix also
        /// matches.
        /// </summary>
        public static void MeasureIfNeededFromUrl(Uri uri)
        {
            if (uri.AbsoluteUri.StartsWith(
                                           $"{Resolver.AppConfig.ContentsUrl}{AdConfig.TutorialClearUrlPath}")
            )
            {
                OnTutorialCleared();
            }
        }

        private static void OnTutorialCleared()
        {
            Resolver.Adjust.TrackEvent(Resolver.AdjustTokenConfig.TutorialClearToken);
        }

        /// <summary>
        /// OnInstalled runs without being awaited, so the wake-up event can be tracked before the
        /// flags finish loading.
        /// </summary>
        private static void OnResume()
        {
            Resolver.Adjust.OnResume();
            OnInstalled();
            Resolver.Adjust.TrackEvent(Resolver.AdjustTokenConfig.WakeUpToken);
        }

        /// <summary>
        /// Flags that were never loaded are saved with the same defaults as a new
        /// AdvertisingPreference: not installed, and ad id still wanted.
        /// </summary>
        private static async void OnSleep()
        {
            Resolver.Adjust.OnSleep();
            await
                new AdvertisingPreference
                {
                    IsTruckInstalled = IsTruckInstalled ?? false,
                    IsGetAdId = IsGetAdId ?? true
                }.SaveAsync();
        }

        private static async Task SetFlags()
        {
            var model = await PreferenceIO.Instance.ResolveOrNewIfNotExist<AdvertisingPreference>();

            IsTruckInstalled = model.IsTruckInstalled;
            IsGetAdId = model.IsGetAdId;
        }

        /// <summary>
        /// Starts from the entry configured for the product id, then overrides price and currency
        /// with the store values when the price is positive and a currency code is present.
        /// Example: 1,200,000,000 micros divided by 1000² gives 1200.0. The token is always set to
        /// the purchase token.
        /// </summary>
        private static AdProductInfo GetAdProductInfo(Product product)
        {
            var info = Resolver.Adjust.GetAdProductInfoFromProductId(product.ProductId);

            var price = product.PriceAmountMicros/Math.Pow(1000, 2);
            var code = product.CurrencyCode;

            if (0 < price && !code.IsNullOrWhiteSpace())
            {
                info.CurrencyCode = code;
                info.Price = price;
            }
            info.TokenId = Resolver.AdjustTokenConfig.PurchaseToken;
            return info;
        }
    }
}
