/*
 * Fetches update info from the Torritia "appVersionCheck" endpoint and compares it with the
 * installed app version.
 */
#region

using System.Threading;
using System.Threading.Tasks;
using Core.Extensions;
using Domain.BL.Api.Torritia;
using Newtonsoft.Json;

#endregion

namespace Domain.BL.AppliVersion
{
    public class VersionRepository
    {
        public async Task<VersionUpdater> FindVersionUpdaterAsync(CancellationToken ct = default(CancellationToken))
        {
            // A GET request with app_id added; the resolver-created getter is what performs the
            // request and returns the JSON.
            var http = new TorritiaHttpClient(TorritiaHttpConditionFactory.Create("appVersionCheck"))
                                                 .Get()
                                                 .SetAppliId();
            
            var json = await Resolver.CreateTorritiaHttpClientResultGetter(http, ct)
                                        .GetAsync();

            // Deserialized with PermitDeserializeFailure before being passed to VersionUpdater.
            var updateInfo = json.PermitDeserializeFailure<UpdateInfo>();
            return new VersionUpdater(Resolver.AppliInfo, updateInfo);

        }
    }
}
