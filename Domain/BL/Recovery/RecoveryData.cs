/*
 * Result of asking whether restorable data exists, with the source user's ID. Exists starts true,
 * yet RecoveryRepository returns false for members without asking.
 */
namespace Domain.BL.Recovery
{
    using Domain.BL.Api.Torritia;
    using Newtonsoft.Json;
    using System;

    public class RecoveryData
    {
        /// <summary>
        /// データが存在するかどうか
        /// APIでのパラメータは逆
        /// </summary>
        [JsonConverter(typeof(RecoveryDataExistsJsonConverter))]
        [JsonProperty("confirm_status")]
        public bool Exists { get; set; } = true;
        /// <summary>
        /// 引き継ぎ元のユーザーID
        /// </summary>
        [JsonConverter(typeof(TorritiaSnsIdJsonConverter))]
        [JsonProperty("sns_id")]
        public string SnsId { get; set; } = string.Empty;
    }

    /// <summary>
    /// Inverts the API flag: 0 reads as true and any other number, e.g. 1, as false.
    /// </summary>
    internal class RecoveryDataExistsJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return (objectType == typeof(int));
        }
        /// <summary>
        /// CanWrite false keeps serialization from calling WriteJson.
        /// </summary>
        public override bool CanWrite { get { return false; } }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // データが存在する場合が0
            return Convert.ToInt32(reader.Value) == 0;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }
}
