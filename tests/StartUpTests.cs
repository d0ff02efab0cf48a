using System.Threading.Tasks;
using Xf.Page.NonmemberTop;
using Xunit;

namespace Tests
{
    [Collection("App")]
    public class StartUpTests
    {
        [Fact]
        public async Task BootEndsAtNonmemberTop()
        {
            _ = AppHost.App;
            Assert.Contains("[media] start opmv.mp4", AppHost.Output.Lines);
            await AppHost.WaitUntilAsync(() => AppHost.Page is NonmemberTopPage);
        }
    }
}
