/*
 * Pop-up IDs from pop_up_id, starting empty so a missing field means nothing to show.
 */
namespace Domain.BL.Notice
{
    using System.Collections.Generic;
    using Newtonsoft.Json;

    public class PopupList
    {
        [JsonProperty("pop_up_id")]
		public List<int> PopupIdList {
			get; 
			set; 
		} = new List<int>();
    }
}
