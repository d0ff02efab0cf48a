/*
 * URL handler that claims URLs starting with the charge request string and raises
 * OnStartChargeRequest with the URL. For any other URL, ShouldHandle returns false and raises
 * nothing.
 */
using System;
using Core.Extensions;
using Domain.BL.Url;

namespace Domain.BL.Charge
{
	public class ChargeUrlHandler : IUrlHandler 
	{
		public event EventHandler<HandleUrlEventArgs> OnStartChargeRequest;

		public bool ShouldHandle(Uri url)
		{
			if (RaiseOnStartChargeRequestIfNeeded(url)) return true;

			return false;
		}


		private bool RaiseOnStartChargeRequestIfNeeded(Uri url)
		{
			if (!url.StartsWith(ChargeConfig.RequestUrlString)) return false;

			OnStartChargeRequest(this, new HandleUrlEventArgs(url));

			return true;
		}
	}
}
