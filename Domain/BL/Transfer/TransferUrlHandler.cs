/*
 * Watches URLs opened in the web view for the transfer response URL.
 */
#pragma warning disable 67

namespace Domain.BL.Transfer
{
    using Core.Extensions;
    using Domain.BL.Url;
    using System;

    public class TransferUrlHandler : IUrlHandler
    {
        public event EventHandler<HandleUrlEventArgs> OnTransfer;

        public bool ShouldHandle(Uri url)
        {
            // transfer_startのレスポンスがきたら、OnTransferRequestを発火
            if (RaiseOnTransferResponseIfNeeded(url))
            {
                return true;
            }

            return false;
        }

        public bool RaiseOnTransferResponseIfNeeded(Uri url)
        {
            // The URL is checked with StartsWith against TransferConfig.ResponseUrl. On a match
            // OnTransfer fires and the URL is reported handled.
            if (!url.StartsWith(TransferConfig.ResponseUrl))
            {
                return false;
            }
            OnTransfer(this, new HandleUrlEventArgs(url));
            return true;
        }
    }
}
