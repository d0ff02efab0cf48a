/*
 * JS API handler that loads store product details for the ids given in the request.
 */
#region

using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Extensions;
using Domain.BL.Charge;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

#endregion

namespace Domain.BL.JsApi.Service
{
    internal class ProductLoadService : IJsApiService
    {
        public const string ItemListKey = "itemList";

        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            // Expects "itemList" to be a JSON array of product id strings.
            List<string> productIds =
                JsonConvert.DeserializeObject<List<string>>(
                                                            JObject.Parse(json).SelectToken(ItemListKey).ToString());

            var products = await Resolver.ProductGetService.Get(productIds);

            JsApiResponse response = JsApiResponse.CreateSuccess();
            // The whole product collection is added as a single entry in Contents.
            response.Contents.Add(products);
            return response;
        }
    }
}
