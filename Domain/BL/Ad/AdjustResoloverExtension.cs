
/*
 * Extensions on the Adjust provider. One looks up the configured product event info; the other
 * builds an event whose callback parameters carry the device VID, contents id, SNS id, token and
 * platform id.
 */
namespace Domain.BL.Ad
{
    public static class AdjustResoloverExtension
    {
        public static AdProductInfo GetAdProductInfoFromProductId(this IAdjustProvider provider, string productId)
        {
            AdProductInfo info;
            if (!Resolver.AdjustTokenConfig.ProductTokenDictionary.TryGetValue(productId, out info))
            {
                // For an unknown product id, returns an empty token with price 0 and the default
                // JPY currency.
                return new AdProductInfo("", 0);
            }

            return info;
        }
        /// <summary>
        /// The provider argument only makes this callable as an extension; the event comes from the
        /// resolver.
        /// </summary>
        public static T CreateEvent<T>(this IAdjustProvider provider, string tokenId)
            where T : IAdjustEventProvider
        {
            var eventProvider = Resolver.CreateAdjustEventProvider(tokenId);

            eventProvider.AddCallBack(Resolver.AdjustTokenConfig.ParameterVidKey, Resolver.Device.VID);
            eventProvider.AddCallBack(Resolver.AdjustTokenConfig.ParameterContentsIdKey, Domain.AppSettings.ContentsId);
            eventProvider.AddCallBack(Resolver.AdjustTokenConfig.ParameterSnsIdKey, GameRegistry.Player.SnsId);
            eventProvider.AddCallBack(Resolver.AdjustTokenConfig.ParameterTokenKey, tokenId);
            eventProvider.AddCallBack(Resolver.AdjustTokenConfig.ParameterPlatformIdKey, Resolver.AppConfig.PlatFormIdJa);

            // Throws InvalidCastException if the created provider is not a T.
            return (T)eventProvider;
        }
    }
}
