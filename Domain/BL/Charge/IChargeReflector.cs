/*
 * Describes one charge to be applied asynchronously, exposing its charge and product identifiers,
 * a success flag and a store-cache flag.
 */
using System.Threading.Tasks;

namespace Domain.BL.Charge
{
    public interface IChargeReflector
    {
        string ChargeId { get; }

        string ProductId { get; }

        bool ShoudConfirmStoreCacheOnError { get; }

        bool IsSuccessful { get; }

        Task<ChargeReflection> ReflectAsync();
    }
}
