using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Sets up the process as the launcher's shell would, before any test runs:
    /// a fresh device folder, and local listeners reached without the proxy.
    /// </summary>
    static class TestHost
    {
        [ModuleInitializer]
        internal static void Initialize()
        {
            var device = Path.Combine(Path.GetTempPath(), "2ldk-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(device);
            Environment.SetEnvironmentVariable("DEVICE_DIR", device);
            Environment.SetEnvironmentVariable("no_proxy", "127.0.0.1,localhost");
        }
    }
}
