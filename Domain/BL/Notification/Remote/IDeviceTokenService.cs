/*
 * Registers the device token through a single parameterless call.
 */
namespace Domain.BL.Notification.Remote
{
    public interface IDeviceTokenService
    {
        void Register();
    }
}
