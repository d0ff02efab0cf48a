/*
 * Saves an image, passed as a byte array, to storage.
 */
namespace Domain.BL.Image
{
    public interface IImageSave
    {
        void SaveImageToStrage(byte[] image);
    }
}
