/*
 * Decides whether an ad id must be fetched for an update, and gives the URI to open in the
 * browser.
 */
#region

using System;
using Domain.BL.AppliVersion;

#endregion

namespace Domain.BL.Ad
{
    public interface IAdIdGetService
    {
        bool NeedsGetAdId(UpdateInfo updateInfo);
        Uri GetBrowserLaunchUri();
    }
}
