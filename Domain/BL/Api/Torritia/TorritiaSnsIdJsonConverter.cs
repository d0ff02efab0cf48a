/*
 * JSON read-only converter for SNS id strings that treats "0" as no id.
 */
#region

using System;
using Newtonsoft.Json;

#endregion

namespace Domain.BL.Api.Torritia
{
	internal class TorritiaSnsIdJsonConverter : JsonConverter
	{
		public override bool CanConvert(Type objectType)
		{
			return objectType == typeof(string);
		}

		/// <summary>
		/// Any token is first converted to a string, so both the number 0 and the string "0" become
		/// null; any other value stays as its string form.
		/// </summary>
		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			var str = Convert.ToString(reader.Value);
			return str != "0" ? str : null;
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Writing is turned off, so the serializer never calls WriteJson.
		/// </summary>
		public override bool CanWrite
		{
			get { return false; }
		}
	}
}
