/*
 * Result of a JS API call: a nullable status, so it may be unset, plus a list of arbitrary content
 * objects.
 */
using System;
using System.Collections.Generic;

namespace Domain.BL.JsApi
{
    public interface IJsApiResponse
    {
        JsApiStatusCode? Status { get; set; }
        List<Object> Contents { get; set; }
    }
}
