/*
 * Answers a movie request with a MoviePlayResponse: a "movie_type" of 1 selects the opening movie
 * with Success, and any other number gives Error.
 */
using System.Threading.Tasks;
using Core.Extensions;
using Domain.BL.Sound;
using Newtonsoft.Json.Linq;

namespace Domain.BL.JsApi.Service
{
    class MoviePlayService : IJsApiService
    {
        public async Task<IJsApiResponse> ExecuteAsync(string json)
        {
            return await Task.Factory.StartNew<IJsApiResponse>(() =>
            {
                var response = new MoviePlayResponse();
                // A missing "movie_type" makes ToObject throw, which the controller reports as
                // Error.
                var type = JObject.Parse(json).SelectToken("movie_type").ToObject<int>();
                if (type == 1)
                {
                    response.Type = MovieType.Opening;
                    response.Status = JsApiStatusCode.Success;
                }
                else
                {
                    response.Status = JsApiStatusCode.Error;
                }

                return response;
            });
        }
    }
}
