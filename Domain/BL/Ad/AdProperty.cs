/*
 * Stored preference holding the ad id taken from a launch URI until the server accepts it.
 */
#region

using Domain.BL.Preference;
using Newtonsoft.Json;

#endregion

namespace Domain.BL.Ad
{
    [Preference("AdProperty")]
    public class AdProperty : IPreference<AdProperty>
    {
        public string Id { get; set; } = "";
    }
}
