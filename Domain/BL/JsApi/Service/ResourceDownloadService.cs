/*
 * Downloads each resource listed in "fileList" that needs it, where each entry gives a "path" and
 * a numeric "version". A missing or empty list counts as success with nothing done.
 */
using System.Linq;
using System.Threading.Tasks;
using Core.Extensions;
using Domain.BL.ResourceDownload;
using Newtonsoft.Json.Linq;

namespace Domain.BL.JsApi.Service
{
    class ResourceDownloadService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            var fileListJson = JObject.Parse(json).SelectToken("fileList");
            if (fileListJson.IsNullOrEmpty())
            {
                return JsApiResponse.CreateSuccess();
            }

            var fileListJArray = fileListJson.Value<JArray>();
            // The loop holds ResourceInfoIO's lock for its whole run and awaits each download in
            // turn.
            using (await ResourceInfoIO.LockAsync())
            {
                foreach (var fileJObject in fileListJArray.Select(x => x.Value<JObject>()))
                {
                    var path = fileJObject.SelectToken("path").ToString();
                    // A missing path or version throws, ending the loop with earlier files already
                    // handled and the controller reporting Error.
                    var version = fileJObject.SelectToken("version").Value<long>();
                    var item = await ResourceDownloadRegistry.Resolve(new DownloadSetting(path, version));
                    await item.DownloadIfNeededWhenOnlyDownload();
                }
            }

            return JsApiResponse.CreateSuccess();
        }
    }
}
