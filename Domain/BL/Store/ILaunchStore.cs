/*
 * Opens the app store through a single parameterless call.
 */
namespace Domain.BL.Store
{
    public interface ILaunchStore
    {
        void OpenStore();
    }
}
