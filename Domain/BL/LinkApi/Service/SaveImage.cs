/*
 * Downloads the bytes at a URL on a background task and passes them to
 * Resolver.ImageSave.SaveImageToStrage. ExecuteAsync returns Success only after the save returns,
 * so a download or save error surfaces as an exception from the awaited task.
 */
using System.Threading.Tasks;
using System;
using Core.Extensions;
using System.Net.Http;
using PCLStorage;

namespace Domain.BL.LinkApi.Service
{
    class SaveImage : ILinkApiService
    {
        public async Task<ILinkApiResponse> ExecuteAsync(string url)
        {
            return await Task.Factory.StartNew(()=> {

                DownloadImage(url);

                return new LinkApiResponse
                {
                    Status = LinkApiStatusCode.Success,
                };
            });
        }

        public void DownloadImage(string url)
        {
            using (HttpClient httpClient = new HttpClient())
            {
                var task = httpClient.GetByteArrayAsync(url);
                // Result blocks this worker thread until the download finishes.
                Resolver.ImageSave.SaveImageToStrage(task.Result);
            }
        }

    }
}
