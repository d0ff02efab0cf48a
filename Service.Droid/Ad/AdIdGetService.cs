/*
 * Reports that an ad ID fetch is always needed, whatever the update info, and supplies a fixed
 * browser launch address.
 */
using Domain.BL.AppliVersion;
using Domain.BL.Ad;
using System;

namespace Service.Droid.Ad
{
    class AdIdGetService : IAdIdGetService
    {
        public bool NeedsGetAdId(UpdateInfo updateInfo)
        {
            return true;
        }

        public Uri GetBrowserLaunchUri()
        {
            return new Uri("http://adv.example/app/getCookie.php?url=torritia2ldk://logo");
        }
    }
}
