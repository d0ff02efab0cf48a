/*
 * Reads an update-mode string from JSON into a VersionUpdateMode.
 */
using Newtonsoft.Json;
using System;

namespace Domain.BL.AppliVersion
{
    internal class VersionUpdateModeJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(int);
        }

        /// <summary>
        /// A numeric string such as "1" goes through VersionUpdateModeFactory, which maps undefined
        /// numbers to NoUpdate; any other string or a null value yields NoUpdate.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            int value;
            if (int.TryParse((string)reader.Value, out value))
            {
                return VersionUpdateModeFactory.Create(value);
            }
            else
            {
                return VersionUpdateMode.NoUpdate;
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Only reading is supported; WriteJson throws.
        /// </summary>
        public override bool CanWrite
        {
            get { return false; }
        }
    }
}
