/*
 * Exception carrying a TorritiaApiStatus. The message embeds the status's GetName() text, and the
 * second constructor also keeps the inner exception.
 */
#region

using System;
using Core.Extensions;

#endregion

namespace Domain.BL.Api.Torritia
{
	public class TorritiaApiStatusException : Exception
	{
		/// <summary>
		/// Set only by the constructors and exposed through Status.
		/// </summary>
		readonly TorritiaApiStatus status;

		public TorritiaApiStatus Status
		{
			get { return this.status; }
		}

		public TorritiaApiStatusException(TorritiaApiStatus status)
			: base(string.Format("Status error! [{0}]", status.GetName()))
		{
			this.status = status;
		}
		public TorritiaApiStatusException(TorritiaApiStatus status, Exception inner)
			: base(string.Format("Status error! [{0}]", status.GetName()), inner)
		{
			this.status = status;
		}
	}
}
