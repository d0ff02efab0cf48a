/*
 * Marks a web view error and exposes whether it is a redirect loop.
 */
namespace Domain.BL.Error
{
    public interface IWebViewException
    {
        bool IsRedirectLoop { get; }
    }
}
