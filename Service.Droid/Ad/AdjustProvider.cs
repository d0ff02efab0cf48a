/*
 * Drives the Adjust SDK through one shared instance. Initialize configures it for the production
 * environment with the app context, and after that it tracks events by token or as product
 * revenue, forwards lifecycle changes and passes opened URLs on.
 */
using System;

using Android.Content;

using Com.Adjust.Sdk;
using Domain;
using Domain.BL.Ad;

namespace Service.Droid.Ad
{
    class AdjustProvider : IAdjustProvider
    {
        public static readonly AdjustProvider Instance = new AdjustProvider();

        AdjustProvider()
        {
        }

        public void Initialize(string appToken)
        {
            var config = new AdjustConfig(App.Instance.ApplicationContext, appToken, AdjustConfig.EnvironmentProduction);
            Adjust.OnCreate(config);
        }

        public void TrackEvent(string id)
        {
            // An empty id sends no event at all.
            if (id == string.Empty) { return; }

            Adjust.TrackEvent(this.CreateEvent<AdjustEventProvider>(id));
        }

        public void TrackEvent(AdProductInfo info)
        {
            // A product needs a positive price, a currency and a token; if any one is missing,
            // nothing is sent.
            if (info.Price <= 0 || info.CurrencyCode == string.Empty || info.TokenId == string.Empty)
            {
                return;
            }

            var adjustEvent = this.CreateEvent<AdjustEventProvider>(info.TokenId);

            adjustEvent.SetRevenue(info.Price, info.CurrencyCode);
            Adjust.TrackEvent(adjustEvent);
        }

        public void OnResume()
        {
            // Adjust.OnResume does not run now but on each later Resolver.Resume event, and each
            // call adds another handler.
            Resolver.Resume += (s, e) => Adjust.OnResume();
        }

        public void OnSleep()
        {
            Adjust.OnPause();
        }

        public void AppWillOpenUrl(Uri uri)
        {
            // Converts the .NET Uri to an Android Uri through its absolute string.
            Adjust.AppWillOpenUrl(global::Android.Net.Uri.Parse(uri.AbsoluteUri));
        }
    }
}
