/*
 * Read-only converter mapping the integer status to MaintenanceStatus.
 */
namespace Domain.BL.Maintenance
{
	using System;

	using Newtonsoft.Json;

	internal class MaintenanceStatusJsonConverter : JsonConverter
	{
		public override bool CanConvert(Type objectType)
		{
			return objectType == typeof(Int32);
		}

        public override bool CanWrite { get { return false; } }

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) 
		{
			int value = Convert.ToInt32(reader.Value);
			// Any number that is not a defined MaintenanceStatus value becomes None instead of an
			// out-of-range enum. Since CanWrite is false, serialization never calls WriteJson.
			return Enum.IsDefined(typeof(MaintenanceStatus), value) ? (MaintenanceStatus)value : MaintenanceStatus.None;
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) 
		{
			throw new NotImplementedException();
		}
	}
}
