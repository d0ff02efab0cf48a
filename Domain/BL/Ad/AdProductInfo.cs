namespace Domain.BL.Ad
{
    public class AdProductInfo
    {
        public string TokenId { get; set; } = "";

        public double Price { get; set; }

        public string CountryCode { get; set; }

        public AdProductInfo(string tokenId, double price, string countryCode = "JPY")
        {
            this.TokenId = tokenId;
            this.Price = price;
            this.CountryCode = countryCode;
        }
    }
}
