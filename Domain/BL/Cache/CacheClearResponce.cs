/*
 * JS API response type for cache clearing; it adds nothing to JsApiResponse.
 */
using Domain.BL.JsApi;

namespace Domain.BL.Cache {
    public class CacheClearResponce : JsApiResponse
    {
        public CacheClearResponce()
        {
        }
    }
}
