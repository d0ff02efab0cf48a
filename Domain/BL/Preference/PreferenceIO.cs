/*
 * Singleton store for preference types in the Preference folder. Each type maps to the JSON file
 * named by its PreferenceAttribute. The public methods look up that name and forward it to
 * BasePreferenceIO's overloads that take a file name.
 */
using System.Reflection;
using System.Threading.Tasks;
using Core.Extensions;

namespace Domain.BL.Preference
{
	public class PreferenceIO : BasePreferenceIO
	{
		public static readonly PreferenceIO Instance = new PreferenceIO();

		protected override string FolderName { get; } = "Preference";
		protected override PCLStorage.IFolder RootFolder { get; set; }

		private PreferenceIO()
		{
		}

		public async Task<T> ResolveAsync<T>() where T : IPreference<T>
		{
			var fileName = GetFileName<T>();
			// Passing fileName selects the protected base overload, not this parameterless one.
			return await ResolveAsync<T>(fileName);
		}

		public async Task<T> ResolveOrNewIfNotExist<T>() where T : IPreference<T>, new()
		{
			var fileName = GetFileName<T>();
			return await ResolveOrNewIfNotExist<T>(fileName);
		}

		public async Task SaveAsync<T>(T obj) where T : IPreference<T>
		{
			var fileName = GetFileName<T>();
			await SaveAsync(obj, fileName);
		}

		private string GetFileName<T>() where T : IPreference<T>
		{
			// A type without the attribute makes every call throw InvalidOperationException,
			// naming the type, before any file is touched.
			var attribute = typeof (T).GetAttribute<PreferenceAttribute>();

			if (attribute != null)
			{
				return attribute.FileName;
			}

			var typeInfo = typeof (T).GetTypeInfo();
			throw new System.InvalidOperationException("PreferenceAttribute is neccessary! ClassName=[" + typeInfo.FullName + "]");
		}
	}
}
