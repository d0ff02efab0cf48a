/*
 * Response for failed calls that carries a status and a message for the page's error handler, with
 * an empty contents list. The exception overloads take the message from the exception, and the
 * JsApiException overload also takes that exception's status.
 */
using System;
using System.Collections.Generic;

namespace Domain.BL.JsApi
{
    class JsApiErrorResponse : IJsApiResponse
    {
        public JsApiStatusCode? Status { get; set; }

        public List<object> Contents { get; set; } = new List<object>();

        public string Message { get; }

        /// <summary>
        /// JsApiのレスポンス
        /// </summary>
        public JsApiErrorResponse(string message, JsApiStatusCode status = JsApiStatusCode.Error)
        {
            Message = message;
            Status = status;
        }

        public JsApiErrorResponse(Exception e, JsApiStatusCode status = JsApiStatusCode.Error) : this(e.Message, status)
        {
        }

        public JsApiErrorResponse(JsApiException e) : this(e, e.Status)
        {
        }
    }
}
