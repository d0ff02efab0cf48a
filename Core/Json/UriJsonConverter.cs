using System;
using Newtonsoft.Json;

namespace Core.Json
{
	/// <summary>
	/// URL文字列をUriに変換する
	/// </summary>
	public class UriJsonConverter : JsonConverter
	{
		public override bool CanConvert(Type objectType)
		{
			return objectType == typeof(Uri);
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			var text = Convert.ToString(reader.Value);
			return string.IsNullOrWhiteSpace(text) ? null : new Uri(text, UriKind.RelativeOrAbsolute);
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			throw new NotSupportedException();
		}

		public override bool CanWrite
		{
			get { return false; }
		}
	}
}
