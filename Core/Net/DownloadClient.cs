using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using PCLStorage;

namespace Core.Net
{
	/// <summary>
	/// ファイルをダウンロードしてフォルダに保存する
	/// </summary>
	public class DownloadClient
	{
		public async Task<DownloadResultStatus> DownloadFile(Uri uri, IFolder folder, string fileName)
		{
			try
			{
				using (var client = new HttpClient())
				using (var response = await client.GetAsync(uri))
				{
					if (response.StatusCode == HttpStatusCode.NotFound)
					{
						return DownloadResultStatus.InvalidResponse;
					}
					if (!response.IsSuccessStatusCode)
					{
						return DownloadResultStatus.Error;
					}

					var bytes = await response.Content.ReadAsByteArrayAsync();
					var file = await folder.CreateFileAsync(fileName, CreationCollisionOption.ReplaceExisting);
					using (var stream = await file.OpenAsync(PCLStorage.FileAccess.ReadAndWrite))
					{
						await stream.WriteAsync(bytes, 0, bytes.Length);
					}
					return DownloadResultStatus.Success;
				}
			}
			catch (Exception)
			{
				return DownloadResultStatus.Error;
			}
		}
	}
}
