/*
 * Static gateway for reading and saving ResourceInfo records through ResourceListManager. The
 * static constructor hooks Resolver.Sleep to prune stored files and Resolver.CacheCleared to
 * delete them all, each run through ActionExecutor. Both cleanup paths share one AsyncLock.
 * Resolve and SaveInfo do not take it.
 */
using System;
using System.Threading.Tasks;
using Core.Async;
using Newtonsoft.Json;
using PCLStorage;

namespace Domain.BL.ResourceDownload
{
	static class ResourceInfoIO
    {
        static readonly AsyncLock lockObj = new AsyncLock();

        public static async Task<IDisposable> LockAsync()
        {
            return await lockObj.LockAsync();
        }

        /// <summary>
        /// Runs once, the first time the type is used, so events raised before any use are not
        /// handled here.
        /// </summary>
        static ResourceInfoIO()
        {
            Resolver.Sleep += (s, e) =>
            {
                ActionExecutor.ExecuteTask(() => {
                    return ReloadManageFile();
                });
            };

            Resolver.CacheCleared += (s, e) =>
            {
                ActionExecutor.ExecuteTask(()=> {
                    return RemoveAllFile();
                });
            };
        }

        public static async Task<ResourceInfo> Resolve(ResourceKey saveFileKeyName)
        {
            return await ResourceListManager.Instance.GetResourceInfo(saveFileKeyName);
        }

        public static async Task SaveInfo(ResourceInfo resourceInfo)
        {
            // Every save records the current time, which is the value IsAvailable later tests.
            resourceInfo.UseDate = DateTime.Now;
            await ResourceListManager.Instance.Add(resourceInfo.SaveFileKeyName, resourceInfo);
        }

        public static async Task ReloadManageFile()
        {

            // Disposing the handle at the end of the block releases the lock, even if removal
            // throws.
            using (await LockAsync())
            {
                await ResourceListManager.Instance.RemoveFileIfNeeded();
            }
        }

        public static async Task RemoveAllFile()
        {
            using (await LockAsync())
            {
                await ResourceListManager.Instance.RemoveAllFile();
            }
        }
    }
}
