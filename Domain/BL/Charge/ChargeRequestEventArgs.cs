/*
 * Event arguments bundling a ChargeRequest with its ChargeRequestStatus and an integer response
 * code, all set once in the constructor.
 */
using System;

namespace Domain.BL.Charge
{
	public class ChargeRequestEventArgs : EventArgs
	{
		public ChargeRequest Request { get; }
		public ChargeRequestStatus Status { get; }
		public int ResponseCode { get; }

		public ChargeRequestEventArgs(ChargeRequest request, ChargeRequestStatus status, int responseCode)
		{
			Request = request;
			Status = status;
			ResponseCode = responseCode;
		}
	}
}
