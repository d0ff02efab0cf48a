/*
 * Publishes changes to whether sound is enabled as an event carrying a bool.
 */
using System;

namespace Domain.BL.Sound
{
    public interface ISoundStatus
    {
        event EventHandler<bool> OnChangeEnabled;
    }
}
