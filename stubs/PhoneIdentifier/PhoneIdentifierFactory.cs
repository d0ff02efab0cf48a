// Stand-in for the phone identifier library: the terminal key of this "phone" is derived from the machine's id
// (/etc/machine-id, else the machine name) and the package, so it stays across runs and survives a wiped device folder.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Android.Content;

namespace Com.Voltage.Phoneidentifierlibrary
{
    public static class PhoneIdentifierFactory
    {
        public static string GetTerminalKey(Context context)
        {
            var machine = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
            var hash = SHA256.HashData(Encoding.UTF8.GetBytes(machine + "/" + context.PackageName));
            return Convert.ToHexString(hash, 0, 16).ToLowerInvariant();
        }
    }
}
