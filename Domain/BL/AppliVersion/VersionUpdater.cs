/*
 * Decides whether the installed app needs updating, by comparing its version with the server's
 * latest version.
 */
#region

using System;
using Domain.BL.User;

#endregion

namespace Domain.BL.AppliVersion
{
    public class VersionUpdater
	{
		readonly Version latestVersion;
		public readonly VersionUpdateMode mode;
        public UpdateInfo UpdateInfo { get; }
        public bool IsUpdateTarget => mode != VersionUpdateMode.NoUpdate;

		public VersionUpdater(IAppliInfoService appliInfo, UpdateInfo updateInfo)
		{
			this.latestVersion = updateInfo.LatestVersion;
            UpdateInfo = updateInfo;

			// The server's mode applies only when the installed version is older: 1.0 against 1.1
			// uses it, while 1.1 against 1.1 gives NoUpdate. A missing latest version also gives
			// NoUpdate, because Version.CompareTo(null) is positive.
			this.mode = appliInfo.Version.CompareTo(latestVersion) < 0 ? updateInfo.Mode : VersionUpdateMode.NoUpdate;
		}
	}
}
