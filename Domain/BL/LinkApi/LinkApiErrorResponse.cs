/*
 * Error response for link API calls. Status defaults to Error and Contents starts empty, and the
 * exception constructor uses the exception's full ToString text, stack trace included, as the
 * message.
 */
using System;
using System.Collections.Generic;
using Core.Extensions;

namespace Domain.BL.LinkApi
{
	internal class LinkApiErrorResponse : ILinkApiResponse
	{
		public LinkApiStatusCode? Status { get; set;}
		public string Message { get; }
		public List<object> Contents { get; set;} = new List<object>();

		public LinkApiErrorResponse(string message, LinkApiStatusCode status = LinkApiStatusCode.Error)
		{
			Message = message;
			Status = status;
		}

		public LinkApiErrorResponse(Exception e, LinkApiStatusCode status = LinkApiStatusCode.Error) : this(e.ToString(), status)
		{
		}
	}
}
