/*
 * JSON model of a footer button image: its file name and update time string, both empty when
 * absent.
 */
namespace Domain.BL.Footer
{
    using Newtonsoft.Json;

    public class ButtonImage
	{
        [JsonProperty("file_name")]
		public string ImageFileName {
			get; 
			set; 
		} = string.Empty;
        [JsonProperty("update_at")]
        public string LastModify { get; set; } = string.Empty;
	}
}
