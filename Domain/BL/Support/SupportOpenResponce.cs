/*
 * JS API response type with no members beyond its JsApiResponse base.
 */
using Domain.BL.JsApi;

namespace Domain.BL.Support
{
	public class SupportOpenResponce : JsApiResponse{
	}
}
