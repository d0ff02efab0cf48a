/*
 * Membership flag read from member_status through FlagJsonConverter. Both the property default and
 * CreateActive yield a member, so a response lacking the field counts as one.
 */
namespace Domain.BL.Member
{
    using Core.Json;
    using Newtonsoft.Json;
    using System;

    public class MemberStatus
    {
        // 作成時は会員にしておく
        public static MemberStatus CreateActive()
        {
            return new MemberStatus { IsMember = true };
        }
        [JsonConverter(typeof(FlagJsonConverter))]
        [JsonProperty("member_status")]
        public bool IsMember { get; set; } = true;
    }

    internal class IsMemberJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(int);
        }

        public override bool CanWrite { get { return false; } }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Zero maps to true and any other number to false, e.g. 1 gives false.
            return Convert.ToInt32(reader.Value) == 0;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }
}
