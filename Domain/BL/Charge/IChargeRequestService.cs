/*
 * Sends charge requests asynchronously and reports back through OnReceiveResponse and OnRestart,
 * which share one argument type; CanPayment exposes a flag callers can check.
 */
using System;
using System.Threading.Tasks;

namespace Domain.BL.Charge
{
    public interface IChargeRequestService
    {
        bool CanPayment { get; }

        event EventHandler<ChargeReceiveResponseEventArgs> OnReceiveResponse;
        event EventHandler<ChargeReceiveResponseEventArgs> OnRestart;

        Task RequestAsync(ChargeRequest request);
    }
}
