/*
 * Extension that reads an "accd" value from a launch URI's query string and saves it as the
 * AdProperty id, so that AdRepository.Register can later send it to the server.
 */
#region

using System.Threading.Tasks;
using Core.Extensions;
using Domain.BL.Preference;

#endregion

namespace Domain.BL.Ad
{
    public static class AdIdGetServiceException
    {
        public static async Task SaveAdIdIfNeeded(this IAdIdGetService instance, System.Uri uri)
        {
            string id;
            var hasId = uri.ParseQuery().TryGetValue("accd", out id);
            if (!hasId)
            {
                // A URI without "accd" leaves any id saved earlier untouched.
                return;
            }

            var property = new AdProperty();
            property.Id = id;

            // Replaces any id already saved but not yet registered.
            await property.SaveAsync();
        }
    }
}
