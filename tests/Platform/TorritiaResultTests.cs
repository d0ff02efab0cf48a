using System.Threading.Tasks;
using Domain;
using Domain.BL.Api.Torritia;
using Domain.BL.AppliVersion;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Server;
using Xunit;

namespace Tests.Platform
{
    [Collection("App")]
    public class TorritiaResultTests
    {
        [Fact]
        public async Task ResultsAreReadFromTheRedirect()
        {
            var settings = TestHost.Server.Services.GetRequiredService<ServerSettings>();
            var (version, type) = (settings.LatestVersion, settings.UpdateType);
            (settings.LatestVersion, settings.UpdateType) = ("1.1", 1);
            try
            {
                var updater = await AppHost.RunOnMainAsync(() => new VersionRepository().FindVersionUpdaterAsync());
                Assert.Equal(VersionUpdateMode.Force, updater.mode);
                Assert.Equal(new System.Version(1, 1), updater.UpdateInfo.LatestVersion);
            }
            finally
            {
                (settings.LatestVersion, settings.UpdateType) = (version, type);
            }

            var json = await AppHost.RunOnMainAsync(() => Resolver.CreateTorritiaHttpClientResultGetter(
                new TorritiaHttpClient(TorritiaHttpConditionFactory.Create("recovery_confirm_request")).Post().SetAppliId()).GetFromSendDataAsync());
            Assert.Equal(0, (int)JObject.Parse(json)["status"]);
        }
    }
}
