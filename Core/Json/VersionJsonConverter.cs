using System;
using Newtonsoft.Json;

namespace Core.Json
{
	/// <summary>
	/// バージョン文字列をSystem.Versionに変換する
	/// </summary>
	public class VersionJsonConverter : JsonConverter
	{
		public override bool CanConvert(Type objectType)
		{
			return objectType == typeof(Version);
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			var text = Convert.ToString(reader.Value);
			Version version;
			if (!text.Contains("."))
			{
				text += ".0";
			}
			return Version.TryParse(text, out version) ? version : null;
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
