/*
 * JS API handler that turns the request JSON into footer button settings and returns them with a
 * success status.
 */
#region

using System.Threading.Tasks;
using Core.Extensions;
using Domain.BL.Footer;
using Domain.BL.JsApi;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

#endregion

namespace Domain.BL.JsApi.Service
{
    internal class FooterService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            // The whole request body is deserialized as FooterButtonSettings, and the status is
            // always Success; invalid JSON makes the awaited task throw instead.
            return
                await
                Task.Factory.StartNew<IJsApiResponse>(
                                                      () =>
                                                      new FooterButtonResponse
                                                      {
                                                          FooterInfo =
                                                          JsonConvert
                                                          .DeserializeObject
                                                          <FooterButtonSettings>(
                                                                                 json),
                                                          Status =
                                                          JsApiStatusCode
                                                          .Success
                                                      });
        }
    }
}
