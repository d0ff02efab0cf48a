using System.Collections.Generic;
using System.Threading.Tasks;

using Domain.BL.Charge;

using Service.Droid.Charge.InAppBilling;

namespace Service.Droid.Charge
{
    /// <summary>
    /// ストアの商品情報
    /// </summary>
    public class ProductGetService : IProductGetService
    {
        private readonly IInAppBillingHandler handler;

        internal ProductGetService(IInAppBillingHandler handler)
        {
            this.handler = handler;
        }

        public Task<IList<Product>> Get(IList<string> productIds) => this.handler.GetProduct(productIds);

        public Task<Product> Get(string productId) => this.handler.GetProduct(productId);
    }
}
