/*
 * Abstract base: subclasses run a call asynchronously, expose a response, and build a script
 * string from it.
 */
using System.Threading.Tasks;

namespace Domain.BL.JsApi
{
	public abstract class BaseJsController
	{
		public IJsApiResponse response { get; protected set; }

		public abstract Task<IJsApiResponse> ExecuteAsync();
		public abstract string BuildResponseScript();
	}
}
