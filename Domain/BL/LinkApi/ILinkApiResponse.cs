/*
 * Result of a Link API call: a nullable status, so it may be unset, plus a list of arbitrary
 * content objects.
 */
using System;
using System.Collections.Generic;

namespace Domain.BL.LinkApi
{
    public interface ILinkApiResponse
    {
        LinkApiStatusCode? Status { get; set; }
        List<Object> Contents { get; set; }
    }
}
