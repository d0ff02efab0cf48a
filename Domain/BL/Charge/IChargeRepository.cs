/*
 * Takes a charge request response and asynchronously returns the resulting ChargeReflection.
 */
using System.Threading.Tasks;

namespace Domain.BL.Charge
{
    public interface IChargeRepository
    {
        Task<ChargeReflection> NotifyChargeResultAsync(IChargeRequestResponse response);
    }
}
