/*
 * JS API response that carries the footer button settings in FooterInfo.
 */
using Domain.BL.JsApi;

namespace Domain.BL.Footer
{
	public class FooterButtonResponse : JsApiResponse{
		public FooterButtonSettings FooterInfo { get; set;}
	}
}
