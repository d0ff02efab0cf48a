/*
 * JSON model with two string fields: the charge id and the product id.
 */
using Newtonsoft.Json;

namespace Domain.BL.Charge
{
	public class ChargeRequest{
		[JsonProperty("u_charge_info_id")]
		public string ChargeId { get; set; }
		[JsonProperty("product_id")]
		public string ProductId { get; set; }
	}


}
