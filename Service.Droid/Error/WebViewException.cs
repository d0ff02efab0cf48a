/*
 * Turns Android WebView client errors into .NET exceptions. The factory maps each ClientError to a
 * WebExceptionStatus. A mapped code becomes a WebViewException that wraps a WebException carrying
 * that status, while ClientError.Unknown and any code not listed become a plain Exception that
 * holds only the code's name. WebViewException reports a redirect loop when the wrapped status is
 * ProtocolError.
 */
using System;
using System.Net;

using Android.Webkit;

using Domain.BL.Error;

namespace Service.Droid.Error
{
    public class WebViewException : WebException, IWebViewException
    {
        public WebViewException(ClientError status, WebException inner)
            : base(string.Format("Status error! [{0}]", status.ToString()), inner)
        {
            // ProtocolError is assigned only for ClientError.RedirectLoop, so this flag is true
            // only for that code.
            IsRedirectLoop = inner.Status.Equals(WebExceptionStatus.ProtocolError);
        }

        public bool IsRedirectLoop { get; }
    }


    public class WebViewExceptionFactory
    {
        public Exception CreateForWebResourceError(WebResourceError error)
        {
            // The WebView error's ErrorCode is already a ClientError, so it goes straight into the
            // same mapping.
            return CreateForClientError(error.ErrorCode);
        }

        public Exception CreateForClientError(ClientError errorCode)
        {
            Exception result = null;
            // UnknownError also means "no mapping": it remains for ClientError.Unknown and for any
            // code the switch does not list.
            var status = WebExceptionStatus.UnknownError;

            switch (errorCode)
            {
                case ClientError.TooManyRequests:
                case ClientError.BadUrl:
                case ClientError.UnsupportedScheme:
                case ClientError.Io:
                case ClientError.Connect:
                case ClientError.ProxyAuthentication:
                case ClientError.Authentication:
                case ClientError.UnsupportedAuthScheme:
                    status = WebExceptionStatus.ConnectFailure;
                    break;

                case ClientError.FileNotFound:
                case ClientError.File:
                    status = WebExceptionStatus.ReceiveFailure;
                    break;

                case ClientError.FailedSslHandshake:
                    status = WebExceptionStatus.SecureChannelFailure;
                    break;

                case ClientError.RedirectLoop:
                    status = WebExceptionStatus.ProtocolError;
                    break;

                case ClientError.Timeout:
                    status = WebExceptionStatus.Timeout;
                    break;

                case ClientError.HostLookup:
                    status = WebExceptionStatus.NameResolutionFailure;
                    break;

                case ClientError.Unknown:
                    status = WebExceptionStatus.UnknownError;
                    break;
            }

            // For example, Timeout maps to WebExceptionStatus.Timeout and yields a
            // WebViewException, while Unknown keeps UnknownError and falls through to a plain
            // Exception.
            if (status != WebExceptionStatus.UnknownError)
            {
                result = new WebViewException(errorCode, new WebException(errorCode.ToString(), status));
            }

            // The result is never null, so callers always get an exception to throw or report.
            return result ?? new Exception(errorCode.ToString());
        }
    }
}
