/*
 * Stored flags for AdMeasurement. IsGetAdId defaults to true, so a new install is eligible for the
 * ad-id browser launch.
 */
#region

using Domain.BL.Preference;
using Newtonsoft.Json;

#endregion

namespace Domain.BL.Ad
{
    [Preference("AdvertisingFlag")]
    class AdvertisingPreference : IPreference<AdvertisingPreference>
    {
        public bool IsTruckInstalled { get; set; }
        public bool IsGetAdId { get; set; } = true;
    }
}
