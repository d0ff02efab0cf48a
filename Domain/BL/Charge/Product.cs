/*
 * JSON model for one product: id, title, display price and currency code as strings, a long micros
 * price amount and a consumable flag.
 */
using Newtonsoft.Json;

namespace Domain.BL.Charge
{
	public class Product
	{
		[JsonProperty("productId")]
		public string ProductId { get; set; }
		[JsonProperty("title")]
		public string Title { get; set; }
		[JsonProperty("price")]
		public string Price { get; set; }
		[JsonProperty("price_currency_code")]
		public string CurrencyCode { get; set; }
		[JsonProperty("price_amount_micros")]
		public long PriceAmountMicros { get; set; }
		[JsonProperty("existsConsumable")]
		public bool ExistsConsumable { get; set; }
	}
}
