/*
 * Exposes the application's Version and a settable IsActive flag.
 */
using System;

namespace Domain.BL.User
{
    public interface IAppliInfoService
    {
        Version Version { get; }
        bool IsActive { get; set; }
    }
}
