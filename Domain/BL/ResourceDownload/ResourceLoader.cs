/*
 * Builds one resource's download setting from the configured base URL, the resource type, the file
 * name and the extension, then asks the registry's downloader whether the file must be fetched.
 */
using System.Threading.Tasks;
using Core.Net;

namespace Domain.BL.ResourceDownload
{
	/// <summary>
	/// ファイル名に基づいてダウンロードするものを判断して返す。
	/// </summary>
	public class ResourceLoader
	{
		public string FileName { get; }

		public IDownloadSetting Setting { get; }

		public ResourceLoader(string fileName, string resourceType, string AppFileNameExtension)
		{
			FileName = fileName;
			// For example, type "img", name "bg" and extension "png" give the base URL followed by
			// img/bg.png.
			Setting = new DownloadSetting(Resolver.AppConfig.ResourceDownloadUrl + resourceType + "/" + fileName + "." + AppFileNameExtension, 0);
		}

		/// <summary>
		/// まだDLしていない場合 or ダウンロードしたけれど有効期限を過ぎていない場合はDLする。
		/// </summary>
		public async Task<DownloadResultStatus> GetDownloadResultStatus()
		{
			var downloader = await ResourceDownloadRegistry.Resolve(Setting);
			return await downloader.DownloadIfNeededWhenUse();
		}
	}
}
