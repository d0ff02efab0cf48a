using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.AspNetCore.Builder;
using Server;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Sets up the process as the launcher's shell would, before any test runs: a fresh device folder,
    /// the server stand-in in-process on a free port, reached through http_proxy (local listeners without it).
    /// </summary>
    public static class TestHost
    {
        public static WebApplication Server { get; private set; }

        [ModuleInitializer]
        internal static void Initialize()
        {
            var device = Path.Combine(Path.GetTempPath(), "2ldk-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(device);
            Environment.SetEnvironmentVariable("DEVICE_DIR", device);
            Environment.SetEnvironmentVariable("no_proxy", "127.0.0.1,localhost");

            Server = GameServer.Build(new[] { "--urls", "http://127.0.0.1:0" });
            Server.StartAsync().GetAwaiter().GetResult();
            Environment.SetEnvironmentVariable("http_proxy", Server.Urls.First());
        }
    }
}
