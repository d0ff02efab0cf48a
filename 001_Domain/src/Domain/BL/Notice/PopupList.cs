namespace Domain.BL.Notice
{
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Domain.BL.ConfigRequest;

    public class PopupList
    {
        [JsonProperty("pop_up_id")]
		public List<int> PopupIdList {
			get; 
			set; 
		} = new List<int>();
    }
}
