using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.AspNetCore.Builder;
using Server;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Sets up the process as the launcher's shell would, before any test runs: a fresh device folder,
    /// the server stand-in in-process on a free port, reached through http_proxy and https_proxy (local listeners without it).
    /// </summary>
    public static class TestHost
    {
        public static WebApplication Server { get; private set; }

        [DllImport("libc")]
        private static extern int setenv(string name, string value, int overwrite);

        [ModuleInitializer]
        internal static void Initialize()
        {
            var device = Path.Combine(Path.GetTempPath(), "2ldk-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(device);
            Environment.SetEnvironmentVariable("DEVICE_DIR", device);
            Environment.SetEnvironmentVariable("no_proxy", "127.0.0.1,localhost");

            var certificate = Path.Combine(device, "server-cert.pem");
            Server = GameServer.Build(new[] { "--urls", "http://127.0.0.1:0", "--CertFile", certificate });
            Server.StartAsync().GetAwaiter().GetResult();
            Environment.SetEnvironmentVariable("http_proxy", Server.Urls.First());
            Environment.SetEnvironmentVariable("https_proxy", Server.Urls.First());
            setenv("SSL_CERT_FILE", certificate, 1); // OpenSSL reads it from the process's own environment: trust the server's https hosts
        }
    }
}
