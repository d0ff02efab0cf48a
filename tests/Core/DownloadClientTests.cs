using System;
using System.IO;
using System.Threading.Tasks;
using Core.Net;
using PCLStorage;
using Xunit;

namespace Tests.Core
{
    public class DownloadClientTests
    {
        static Listener Serve() => new Listener((c, n) => Listener.Send(c, int.Parse(c.Request.Url.AbsolutePath.Trim('/')), "sound"));

        static Task<IFolder> Folder() => FileSystem.Current.LocalStorage.CreateFolderAsync("tests-dl", CreationCollisionOption.OpenIfExists);

        [Fact]
        public async Task SuccessWritesTheFile()
        {
            using var server = Serve();

            var status = await new DownloadClient().DownloadFile(new Uri(server.Root, "200"), await Folder(), "a.mp3");

            Assert.Equal(DownloadResultStatus.Success, status);
            Assert.Equal("sound", File.ReadAllText(Path.Combine(Environment.GetEnvironmentVariable("DEVICE_DIR"), "files", "tests-dl", "a.mp3")));
        }

        [Theory]
        [InlineData(404, DownloadResultStatus.InvalidResponse)]
        [InlineData(500, DownloadResultStatus.Error)]
        public async Task FailureLeavesNoFile(int code, DownloadResultStatus expected)
        {
            using var server = Serve();
            var folder = await Folder();

            Assert.Equal(expected, await new DownloadClient().DownloadFile(new Uri(server.Root, code.ToString()), folder, "f" + code));
            Assert.Equal(ExistenceCheckResult.NotFound, await folder.CheckExistsAsync("f" + code));
        }
    }
}
