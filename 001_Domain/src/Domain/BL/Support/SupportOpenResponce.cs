using Core.Log;
using Domain.BL.JsApi;

namespace Domain.BL.Support
{
	public class SupportOpenResponce : JsApiResponse{
	}
}
