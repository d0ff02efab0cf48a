/*
 * Looks up products asynchronously by id, either for a list of ids at once or for a single id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Domain.BL.Charge
{
    public interface IProductGetService
    {
        Task<IList<Product>> Get(IList<string> productIds);

        Task<Product> Get(string productId);
    }
}
