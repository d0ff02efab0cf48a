/*
 * Checks the Torritia JSON envelope's status before deserializing the body into the requested
 * type.
 */
#region

using Core.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

#endregion

namespace Domain.BL.Api.Torritia
{
	public static class TorritiaApiSerializer
	{
		public static T DeserializeAndEnsureStatus<T>(string json)
			where T : new()
		{
			var status = (TorritiaApiStatus)(int)JObject.Parse(json)["status"];
			if (status != TorritiaApiStatus.Ok)
			{
				// Any status other than Ok throws before deserialization, and the exception
				// carries the status.
				throw new TorritiaApiStatusException(status);
			}

			return json.PermitDeserializeFailure<T>();
		}
	}
}
