/*
 * Play data exchanged as JSON: TopUrl and SnsId are marked for the keys call_back and sns_id,
 * while LoginId carries no key attribute.
 */
using Newtonsoft.Json;

namespace Domain.BL.Member
{
    public interface IPlayData
    {
        [JsonProperty(PropertyName = "call_back")]
        string TopUrl { get; set; }

        [JsonProperty(PropertyName = "sns_id")]
        string SnsId { get; set; }

        string LoginId { get; set; }
    }
}
