/*
 * Link API status codes, limited to success or a single generic error.
 */
namespace Domain.BL.LinkApi
{
    public enum LinkApiStatusCode
    {
        Success = 0,
        Error = 1,
    }
}
