/*
 * Exception carrying a LinkApiStatusCode along with its message and optional inner exception. Both
 * constructors set the status, which is Error when callers pass none.
 */
using System;

namespace Domain.BL.LinkApi
{
	/// <summary>
	/// Link API例外クラス
	/// </summary>
	internal class LinkApiException : Exception
	{
		/// <summary>
		/// ステータスコード
		/// </summary>
		public LinkApiStatusCode Status { get; } = LinkApiStatusCode.Error;

		public LinkApiException(string message, LinkApiStatusCode status = LinkApiStatusCode.Error) : base(message)
		{
			Status = status;
		}

		public LinkApiException(string message, Exception innerException, LinkApiStatusCode status = LinkApiStatusCode.Error) : base(message, innerException)
		{
			Status = status;
		}
	}
}
