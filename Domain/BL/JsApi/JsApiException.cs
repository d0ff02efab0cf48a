/*
 * Exception that carries a JsApi status code, defaulting to Error, so a failure can report a
 * specific status such as ParamError through JsApiErrorResponse.
 */
using System;

namespace Domain.BL.JsApi
{
    class JsApiException : Exception
    {
        public JsApiStatusCode Status { get; } = JsApiStatusCode.Error;

        public JsApiException(string message, JsApiStatusCode status = JsApiStatusCode.Error) : base(message)
        {
            Status = status;
        }

        public JsApiException(string message, Exception innerException, JsApiStatusCode status = JsApiStatusCode.Error) : base(message, innerException)
        {
            Status = status;
        }
    }
}
