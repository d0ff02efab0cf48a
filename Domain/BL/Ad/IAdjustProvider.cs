#region

using System;

#endregion

namespace Domain.BL.Ad
{
    public interface IAdjustProvider
    {
        /// <summary>
        /// This method is used to initialize the Adjust SDK.
        /// </summary>
        /// <param name="appToken">Your app token. This can be found in your Adjust dashboard.</param>
        void Initialize(string appToken);
        /// <summary>
        /// Overloaded: one takes just an event id, the other an AdProductInfo.
        /// </summary>
        void TrackEvent(string id);
        void TrackEvent(AdProductInfo info);
        void AppWillOpenUrl(Uri uri);
        /// <summary>
        /// OnResume and OnSleep pair with the app's lifecycle callbacks.
        /// </summary>
        void OnResume();
        void OnSleep();
    }
}
