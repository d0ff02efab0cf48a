/*
 * Default link API response: Status starts as Success and Contents as an empty list.
 */
using System.Collections.Generic;

namespace Domain.BL.LinkApi
{
	public class LinkApiResponse : ILinkApiResponse
	{
		public LinkApiStatusCode? Status { get; set;} = LinkApiStatusCode.Success;
		public List<object> Contents { get; set; } = new List<object>();
	}
}
