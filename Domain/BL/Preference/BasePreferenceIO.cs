/*
 * Stores objects as JSON files in a named folder under local storage; each subclass supplies the
 * folder name and a slot that caches the opened folder. Reads and writes both go through GetFile,
 * which gets the folder lazily through GetRootFolder. The extension method saves any IPreference
 * through the PreferenceIO singleton and passes failures to ErrorHandler, so callers never see an
 * exception from it.
 */
using Domain.BL.Error;
using Newtonsoft.Json;
using PCLStorage;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Domain.BL.Preference
{
	/// <summary>
	/// IO処理の共通部分
	/// </summary>
	public abstract class BasePreferenceIO
	{
		protected abstract string FolderName { get; }
		protected abstract IFolder RootFolder { get; set; }

		public async Task RemoveAllAsync()
		{
			var folder = await GetRootFolder();
			var files = await folder.GetFilesAsync();
			if (files.Count <= 0)
			{
				return;
			}

			// Deletes all files concurrently; an empty folder returns before any work starts.
			await Task.WhenAll(files.Select(file => file.DeleteAsync()));
		}

		protected async Task<T> ResolveAsync<T>(string fileName)
		{
			// OpenIfExists creates an empty file when none exists, so a missing file is read as
			// empty text rather than failing.
			var file = await GetFile(CreationCollisionOption.OpenIfExists, fileName);
			var jsonString = await file.ReadAllTextAsync();
			return JsonConvert.DeserializeObject<T>(jsonString);
		}

		protected async Task<T> ResolveOrNewIfNotExist<T>(string fileName) where T : new()
		{
			T obj = await ResolveAsync<T>(fileName);
			// A null result from deserialization becomes a new default object.
			return obj != null ? obj : new T();
		}

		protected async Task SaveAsync<T>(T obj, string fileName)
		{
			// ReplaceExisting overwrites the whole file with the newly serialized JSON.
			var file = await GetFile(CreationCollisionOption.ReplaceExisting, fileName);
			await file.WriteAllTextAsync(JsonConvert.SerializeObject(obj));
		}

		private async Task<IFile> GetFile(CreationCollisionOption option, string fileName)
		{
			var folder = await GetRootFolder();
			return await folder.CreateFileAsync(fileName, option);
		}

		private async Task<IFolder> GetRootFolder()
		{
			// The folder is opened or created on first use, and later calls reuse it.
			if (RootFolder == null)
			{
				RootFolder = await FileSystem.Current.LocalStorage.CreateFolderAsync(FolderName, CreationCollisionOption.OpenIfExists);
			}
			return RootFolder;
		}
	}

	public static class IPreferenceExtension
	{
		public static async Task SaveAsync<T>(this IPreference<T> preference) where T : class, IPreference<T>, new()
		{
			try
			{
				await PreferenceIO.Instance.SaveAsync(preference as T);
			}
			catch (Exception e)
			{
				ErrorHandler.Handle(e);
			}
		}
	}


}
