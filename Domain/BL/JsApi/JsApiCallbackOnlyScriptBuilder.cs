/*
 * Builds a callback script that reports plain success for a fixed appcall URI, so no dedicated
 * controller is needed.
 */
using System;

namespace Domain.BL.JsApi
{
	// IJsApiController作る手間が・・・
	public class JsApiCallbackOnlyController
	{
		public string BuildScript(string callback)
		{
			return new JsApiCallbackScriptBuilder(new Uri("appcall://callbackonly"), JsApiResponse.CreateSuccess(), callback).Build();
		}

	}
}
