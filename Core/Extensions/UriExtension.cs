using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Core.Extensions
{
	public static class UriExtension
	{
		/// <summary>
		/// クエリを辞書にする (値はアンエスケープ済み)
		/// </summary>
		public static Dictionary<string, string> ParseQuery(this Uri uri)
		{
			var result = new Dictionary<string, string>();
			var index = uri.OriginalString.IndexOf('?');
			if (index < 0)
			{
				return result;
			}

			var query = uri.OriginalString.Substring(index + 1).Split('#')[0];
			foreach (var pair in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
			{
				var separator = pair.IndexOf('=');
				var key = separator < 0 ? pair : pair.Substring(0, separator);
				var value = separator < 0 ? string.Empty : pair.Substring(separator + 1);
				result[Uri.UnescapeDataString(key)] = Uri.UnescapeDataString(value);
			}
			return result;
		}

		/// <summary>
		/// クエリをJSONのオブジェクトにする
		/// </summary>
		public static string ParseQueryToJson(this Uri uri)
		{
			return JsonConvert.SerializeObject(uri.ParseQuery());
		}

		public static Uri AddQueryParameter(this Uri uri, string key, string value)
		{
			var separator = uri.OriginalString.Contains("?") ? "&" : "?";
			return new Uri(uri.OriginalString + separator + Uri.EscapeDataString(key) + "=" + Uri.EscapeDataString(value ?? string.Empty));
		}

		public static bool StartsWith(this Uri uri, string value)
		{
			return uri.OriginalString.StartsWith(value, StringComparison.OrdinalIgnoreCase)
				|| (uri.IsAbsoluteUri && uri.AbsoluteUri.StartsWith(value, StringComparison.OrdinalIgnoreCase));
		}

		public static bool StartsWith(this Uri uri, Uri value)
		{
			return uri.StartsWith(value.AbsoluteUri);
		}
	}
}
