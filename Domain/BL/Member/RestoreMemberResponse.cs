/*
 * Restore response adding Exists from recovery_status; RestoreAsync throws
 * FailedToRestoreException when it is false.
 */
namespace Domain.BL.Member
{
    using Core.Json;
    using Newtonsoft.Json;

    public class RestoreMemberResponse : CreateMemberResponse
    {
        /// <summary>
        /// 引き継ぎフラグ
        /// </summary>
        [JsonProperty("recovery_status")]
        [JsonConverter(typeof(FlagJsonConverter))]
        public bool Exists { get; set; }
    }
}
