/*
 * Event arguments carrying one IChargeReflector, set in the constructor and read-only afterwards.
 */
using System;

namespace Domain.BL.Charge
{
	public class ChargeReceiveResponseEventArgs : EventArgs
	{
		public IChargeReflector ChargeReflector { get; }

		public ChargeReceiveResponseEventArgs(IChargeReflector reflector)
		{
			ChargeReflector = reflector;
		}
	}
}
