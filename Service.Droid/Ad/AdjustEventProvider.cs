/*
 * Adapts an Adjust SDK event to the shared IAdjustEventProvider interface, and each method
 * forwards straight to the SDK.
 */
using Com.Adjust.Sdk;
using Domain.BL.Ad;

namespace Service.Droid.Ad
{
    class AdjustEventProvider : AdjustEvent, IAdjustEventProvider
    {
        public AdjustEventProvider(string tokenId) : base(tokenId)
        {
        }

        public void AddCallBack(string key, string value)
        {   
            this.AddCallbackParameter(key, value);
        }

        /// <summary>
        /// currecyCode is handed unchanged to the SDK as the revenue currency.
        /// </summary>
        public void SetPrice(double price, string currecyCode)
        {   
            this.SetRevenue(price, currecyCode);
        }
    }
}
