/*
 * Payload for an Adjust event: the token id plus an optional revenue amount and currency, which
 * defaults to JPY.
 */
namespace Domain.BL.Ad
{
    public class AdProductInfo
    {
        public string TokenId { get; set; } = "";

        public double Price { get; set; }

        public string CurrencyCode { get; set; }

        public AdProductInfo(string tokenId, double price, string currencyCode = "JPY")
        {
            this.TokenId = tokenId;
            this.Price = price;
            this.CurrencyCode = currencyCode;
        }
    }
}
