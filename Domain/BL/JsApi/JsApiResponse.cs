/*
 * A JS API response with a nullable status and a list of content objects, plus factories that set
 * the status.
 */
using System.Collections.Generic;

namespace Domain.BL.JsApi
{
	public class JsApiResponse : IJsApiResponse
	{
		public static JsApiResponse CreateSuccess()
		{
			return CreateWithStatus(JsApiStatusCode.Success);
		}

		public static JsApiResponse CreateWithStatus(JsApiStatusCode status)
		{
			return new JsApiResponse() {Status = status};
		}

		/// <summary>
		/// Defaults to Success, so even a bare new JsApiResponse() reports success until a caller
		/// changes it.
		/// </summary>
		public JsApiStatusCode? Status { get; set; } = JsApiStatusCode.Success;
		public List<object> Contents { get; set; } = new List<object>();
	}
}
