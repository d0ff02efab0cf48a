/*
 * Event arguments carrying a single Uri, set once in the constructor.
 */
using System;

namespace Domain.BL.Url
{
	public class HandleUrlEventArgs : EventArgs
	{
		public Uri Url { get; }

		public HandleUrlEventArgs(Uri url)
		{
			Url = url;
		}
	}
}
