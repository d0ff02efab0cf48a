/*
 * Tracks downloaded resource files. ResourceListRepository holds a dictionary of ResourceLists,
 * each naming a storage folder and a save key, and ResourceLisPreferenceIO persists each list as
 * JSON in the ResourceList folder. RemoveFileIfNeeded trims every list to in-period entries whose
 * files exist, saves it, deletes folder files no kept entry refers to, and hands the new
 * dictionary back to the repository. RemoveAllFile deletes the saved list files and then every
 * file in each list's folder. Add and GetResourceInfo forward straight to the repository.
 */
using System.Threading.Tasks;
using Core.Extensions;
using Domain.BL.Preference;
using PCLStorage;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Domain.BL.ResourceDownload
{
	/// <summary>
	/// 保存されたリソースの管理 シングルトンで利用すること
	/// </summary>
	internal class ResourceListManager
	{
		public static readonly ResourceListManager Instance = new ResourceListManager();

		/// <summary>
		/// 管理したいファイルの保存期間
		/// </summary>
		private const int StoragePeriodStartDay = -30;
		/// <summary>
		/// The window runs from now minus 30 days to now plus 2 days, and both ends go to
		/// ResourceList.SelectAvailable.
		/// </summary>
		private const int StoragePeriodEndDay = 2;

		private ResourceListManager()
		{
		}

		public async Task Add(ResourceKey key, ResourceInfo value)
		{
			await ResourceListRepository.Add(key, value);
		}

		public async Task<ResourceInfo> GetResourceInfo(ResourceKey key)
		{
			return await ResourceListRepository.GetResourceInfo(key);
		}

		/// <summary>
		/// 今日から1ヶ月前までのダウンロード済み情報を残しておく。
		/// </summary>
		public async Task RemoveFileIfNeeded()
		{
			var dic = await ResourceListRepository.GetResourcePreferences();
			var newDic = new Dictionary<string, ResourceList>();
			foreach (var entry in dic)
			{
				// Lists are processed one after another; each awaits its own folder scan, save and
				// deletes.
				newDic[entry.Key] = await SaveAndRemoveIfNeededAndGetSaveList(entry.Value, entry.Value.FolderName);
			}

			ResourceListRepository.SetResourcePreferences(newDic);
		}

		/// <summary>
		/// すべてのファイルを削除する。
		/// </summary>
		public async Task RemoveAllFile()
		{
			// The saved list JSON files go first, then each listed folder is emptied.
			await ResourceLisPreferenceIO.Instance.RemoveAllAsync();
			var dic = await ResourceListRepository.GetResourcePreferences();
			foreach (var entry in dic)
			{
				await RemoveAll(entry.Value.FolderName);
			}
		}

		/// <summary>
		/// directory内のファイルをすべて削除する。
		/// </summary>
		private async Task RemoveAll(string directoryName)
		{
			var actualFileDictionary = await GetActualFileDictionary(directoryName);

			// An empty folder skips the deletion and the log.
			if (actualFileDictionary.Count > 0)
			{
				await RemoveList(actualFileDictionary);
				Resolver.Logging.Debug("ResourceDownload", "RemoveAll : " + actualFileDictionary);
			}
		}

		/// <summary>
		/// ・生きているファイルかつ保存されているリストにあるなら残す。
		/// ・生きているファイルかつ保存されているリストにないなら消す。
		/// </summary>
		private async Task<ResourceList> SaveAndRemoveIfNeededAndGetSaveList(ResourceList list, string folderName)
		{
			// The dictionary starts as every file in the folder, keyed by path. GetReloadList
			// removes each kept path, so whatever is left is a file no kept entry refers to.
			var onlyActualFileDictionary = await GetActualFileDictionary(folderName);
			list.ReloadDictionary(GetReloadList(ref onlyActualFileDictionary, list));

			// The trimmed list is saved under its SaveKeyName before its orphaned files are
			// deleted.
			await ResourceLisPreferenceIO.Instance.SaveAsync(list, list.SaveKeyName);

			// For example, if the folder has a, b and c and the list has in-period a and d and
			// out-of-period b, the kept list is {a}, d is dropped with a log, and b and c are
			// deleted.
			if (0 < onlyActualFileDictionary.Count)
			{
				await RemoveList(onlyActualFileDictionary);
			}
			return list;
		}

		/// <summary>
		/// フォルダー内に示されたファイルのリストを削除する
		/// </summary>
		/// <param name="dictionary">削除したいファイルのリスト dicionaryのvalueに入っているリストを消していく</param>
		private async Task RemoveList(Dictionary<string, IFile> dictionary)
		{
			// Files are deleted one at a time, and each path is logged.
			foreach (var file in dictionary.Values)
			{
				await file.DeleteAsync();
				Resolver.Logging.Debug("ResourceDownload", "RemoveList : " + file.Path);
			}
		}

		/// <summary>
		/// AppDataフォルダ直下にあるディレクトリ内のフォルダのDictionaryを取得
		/// </summary>
		/// <returns>Cactual file Dictionary</returns>
		private async Task<Dictionary<string, IFile>> GetActualFileDictionary(string directoryName)
		{
			var root = FileSystem.Current.LocalStorage;

			// If the folder is missing it is created, so callers always get a folder, possibly
			// empty.
			var folder = await root.CheckExistsAsync(directoryName) == ExistenceCheckResult.FolderExists
				? await root.GetFolderAsync(directoryName)
				: await root.CreateFolderAsync(directoryName, CreationCollisionOption.OpenIfExists);
			var actualFiles = await folder.GetFilesAsync();

			return actualFiles.ToSafeDictionary(f => f.Path);
		}

		/// <summary>
		/// 保存されたリストから使用しないと思われるファイルを除去（保存したいファイルだけのDictionaryを返す）
		/// </summary>
		private Dictionary<string, ResourceInfo> GetReloadList(ref Dictionary<string, IFile> onlyActualFileDictionary, ResourceList list)
		{
			var storedCollection = GetInPeriodCollection(list);

			var newDictionary = new Dictionary<string, ResourceInfo>();
			foreach (var entry in storedCollection)
			{
				// SavePath must equal the file's Path exactly; otherwise the entry is dropped even
				// if the file exists.
				if (!onlyActualFileDictionary.ContainsKey(entry.Value.SavePath))
				{
					Resolver.Logging.Debug("ResourceDownload", "actualFile Not Exists : " + entry.Key);
					continue;
				}
				// Removing the path here marks the file as kept so it is not deleted.
				onlyActualFileDictionary.Remove(entry.Value.SavePath);
				newDictionary.Add(entry.Key, entry.Value);
				Resolver.Logging.Debug("ResourceDownload", "actualFile & manageList Exists : " + entry.Value.SavePath);
			}

			return newDictionary;
		}

		/// <summary>
		/// 期間内データのコレクションを取得
		/// </summary>
		private IEnumerable<KeyValuePair<string, ResourceInfo>> GetInPeriodCollection(ResourceList list)
		{
			var startDate = DateTime.Now.AddDays(StoragePeriodStartDay);
			var endDate = DateTime.Now.AddDays(StoragePeriodEndDay);
			return list.SelectAvailable(startDate, endDate);
		}
	}

    /// <summary>
    /// Typed JSON store for ResourceList objects in the ResourceList folder; callers pass the file
    /// name, such as a list's SaveKeyName.
    /// </summary>
    internal class ResourceLisPreferenceIO : BasePreferenceIO
    {
        public static readonly ResourceLisPreferenceIO Instance = new ResourceLisPreferenceIO();

        protected override string FolderName { get; } = "ResourceList";
        protected override IFolder RootFolder { get; set; }

        private ResourceLisPreferenceIO()
        {
        }

        public async Task<ResourceList> ResolveAsync(string fileName)
        {
            return await ResolveAsync<ResourceList>(fileName);
        }

        public async Task SaveAsync(ResourceList obj, string fileName)
        {
            await SaveAsync<ResourceList>(obj, fileName);
        }
    }	
}
