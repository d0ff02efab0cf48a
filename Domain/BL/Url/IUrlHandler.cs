/*
 * Decides whether this handler should process a given URL.
 */
using System;

namespace Domain.BL.Url
{
    public interface IUrlHandler
    {
        bool ShouldHandle(Uri url);
    }
}
