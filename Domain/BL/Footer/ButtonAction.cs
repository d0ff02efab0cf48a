/*
 * JSON model of what a footer button does: the command is parsed through FooterJsonConverter, and
 * url and function start as empty strings so missing fields never leave null.
 */
namespace Domain.BL.Footer
{
	using Core.Json;
    using Core.EnumClass;
    using Newtonsoft.Json;

    public class ButtonAction
	{
		[JsonConverter(typeof(FooterJsonConverter))]
        [JsonProperty("command")]
		public FooterButtonActionType ActionType {
			get; 
			set; 
		}

        [JsonProperty("url")]
        public string Url { get; set; } = string.Empty;

        [JsonProperty("function")]
        public string CallbackScript { get; set; } = string.Empty;
	}
}
