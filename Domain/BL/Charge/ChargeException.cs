/*
 * An exception type with the three usual constructors, each passing its arguments straight to
 * Exception.
 */
using System;

namespace Domain.BL.Charge
{
	public class ChargeException : Exception{
		public ChargeException()
		{
		}

		public ChargeException(string message) : base(message)
		{
		}

		public ChargeException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
