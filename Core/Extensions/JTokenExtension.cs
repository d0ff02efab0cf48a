using Newtonsoft.Json.Linq;

namespace Core.Extensions
{
	public static class JTokenExtension
	{
		public static bool IsNullOrEmpty(this JToken token)
		{
			return token == null
				|| token.Type == JTokenType.Null
				|| token.Type == JTokenType.Undefined
				|| (token.Type == JTokenType.String && token.ToString() == string.Empty)
				|| (token.Type == JTokenType.Array && !token.HasValues)
				|| (token.Type == JTokenType.Object && !token.HasValues);
		}

		public static T GetValueIfExist<T>(this JToken token, T defaultValue)
		{
			return token.IsNullOrEmpty() ? defaultValue : token.ToObject<T>();
		}
	}
}
