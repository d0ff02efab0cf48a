/*
 * Decides whether a resource file must be fetched again and records what was fetched. Resolve
 * opens or creates the save folder once per directory name, caches it, and wraps it with the
 * setting in a ResourceDownload. Each entry point first loads the stored ResourceInfo through
 * ResourceInfoIO. That load fills managementResourceInfo, which the later version check and
 * re-save read. A successful download stores a fresh ResourceInfo; otherwise the existing record
 * is saved again, which refreshes its UseDate.
 */
using System;
using System.Threading.Tasks;
using Core.Net;
using PCLStorage;

namespace Domain.BL.ResourceDownload
{
    public class ResourceDownloadRegistry
    {
        public static readonly ResourceDownloadRegistry Instance = new ResourceDownloadRegistry();

        readonly System.Collections.Generic.IDictionary<string, IFolder> map = new System.Collections.Generic.Dictionary<string, IFolder>();

        ResourceDownloadRegistry()
        {
        }

        public static async Task<IResourceDownload> Resolve(IDownloadSetting setting)
        {
            IFolder folder;
            // Later calls for the same directory reuse the folder instead of asking storage again.
            if (Instance.map.TryGetValue(setting.SaveDirectoryName, out folder) == false)
            {
                folder = await FileSystem.Current.LocalStorage.CreateFolderAsync(setting.SaveDirectoryName, CreationCollisionOption.OpenIfExists);
                Instance.map[setting.SaveDirectoryName] = folder;
            }

            return new ResourceDownload(setting, folder);
        }

        class ResourceDownload : IResourceDownload
        {
            IDownloadSetting setting;
            ResourceInfo managementResourceInfo;
            readonly IFolder saveFolder;

            public ResourceDownload(IDownloadSetting setting, IFolder saveFolder)
            {
                this.setting = setting;
                this.saveFolder = saveFolder;
            }

            /// <summary>
            /// Also downloads again when the stored version differs from the setting's version,
            /// whether it is higher or lower.
            /// </summary>
            public async Task<DownloadResultStatus> DownloadIfNeededWhenOnlyDownload()
            {
                if (await ExistsManagementFile() == false)
                {
                    return await Download();
                }
                if (managementResourceInfo.IsNew(setting.Version) == true)
                {
                    return await Download();
                }
                return await DownloadIfNeededCheckActualFileOrSaveResourceInfo();
            }

            /// <summary>
            /// Ignores version and downloads only when the record or the file is missing.
            /// </summary>
            public async Task<DownloadResultStatus> DownloadIfNeededWhenUse()
            {
                if (await ExistsManagementFile() == false)
                {
                    return await Download();
                }
                return await DownloadIfNeededCheckActualFileOrSaveResourceInfo();

            }

            async Task<DownloadResultStatus> DownloadIfNeededCheckActualFileOrSaveResourceInfo()
            {
                if (await ExistsActualFile() == false)
                {
                    return await Download();
                }

                // Saving the unchanged record stamps a new UseDate, which keeps it inside the
                // period that ResourceInfo.IsAvailable checks.
                await ResourceInfoIO.SaveInfo(managementResourceInfo);
                return DownloadResultStatus.Success;
            }

            async Task<DownloadResultStatus> Download()
            {

                var resultStatus = await new DownloadClient().DownloadFile(setting.DownloadPath, saveFolder, setting.FileName);

                // On failure no record is written, so the next call downloads again.
                if (resultStatus == DownloadResultStatus.Success)
                {
                    var resourceInfo = new ResourceInfo(setting.SaveFileKeyName, setting.SavePath)
                    {
                        Version = setting.Version,
                    };

                    await ResourceInfoIO.SaveInfo(resourceInfo);
                }
                return resultStatus;
            }

            async Task<bool> ExistsManagementFile()
            {
                // Sets the field as a side effect; callers rely on it being set before IsNew or
                // SaveInfo.
                managementResourceInfo = await ResourceInfoIO.Resolve(setting.SaveFileKeyName);

                if (managementResourceInfo == null)
                {
                    return false;
                }

                return true;
            }

            async Task<bool> ExistsActualFile()
            {
                if (await saveFolder.CheckExistsAsync(setting.FileName) != ExistenceCheckResult.FileExists)
                {
                    return false;
                }

                return true;
            }
        }
    }
}
