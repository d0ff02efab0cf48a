/*
 * Read-only JSON converter that turns a numeric token into a ChargeReflectionStatus. Numbers not
 * defined in the enum become UnknownError instead of an undefined enum value, and writing is
 * turned off through CanWrite and a throwing WriteJson.
 */
using System;
using Newtonsoft.Json;

namespace Domain.BL.Charge
{
	internal class ChargeReflectionStatusJsonConverter : JsonConverter
	{
		public override bool CanConvert(Type objectType)
		{
			return objectType == typeof (int);
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			var value = Convert.ToInt32(reader.Value);

			return Enum.IsDefined(typeof (ChargeReflectionStatus), value) 
				? (ChargeReflectionStatus)value
				: ChargeReflectionStatus.UnknownError;
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			throw new NotSupportedException();
		}

		public override bool CanWrite => false;
	}
}
