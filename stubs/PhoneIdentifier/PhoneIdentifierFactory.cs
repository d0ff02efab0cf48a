// Stand-in for the phone identifier library: the terminal key of this "phone" is made once and kept in the device
// folder beside files/ ($DEVICE_DIR/phone), so it stays across runs and a reinstall (files/ deleted), and each device
// folder is a phone of its own.
using System;
using System.IO;
using System.Security.Cryptography;
using Android.Content;

namespace Com.Voltage.Phoneidentifierlibrary
{
    public static class PhoneIdentifierFactory
    {
        public static string GetTerminalKey(Context context)
        {
            var path = Path.Combine(global::Android.Device.Folder("phone"), context.PackageName + ".key");
            if (!File.Exists(path)) File.WriteAllText(path, Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant());
            return File.ReadAllText(path).Trim();
        }
    }
}
