using System;

using Domain.BL.User;

namespace Service.Droid.User
{
    /// <summary>
    /// アプリ情報 (バージョンはパッケージの versionName)
    /// </summary>
    public class AppliInfoService : AppliInfoServiceBase
    {
        public override Version Version
            => new Version(App.Instance.PackageManager.GetPackageInfo(App.Instance.PackageName, 0).VersionName);
    }
}
