using System;
using Newtonsoft.Json;

namespace Core.Json
{
	/// <summary>
	/// 0/1 ("0"/"1") のフラグをboolに変換する
	/// </summary>
	public class FlagJsonConverter : JsonConverter
	{
		public override bool CanConvert(Type objectType)
		{
			return objectType == typeof(bool);
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			if (reader.Value is bool)
			{
				return reader.Value;
			}
			return Convert.ToString(reader.Value) == "1";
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
