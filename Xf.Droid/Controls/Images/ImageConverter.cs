/*
 * Declares an internal class whose only member is an empty parameterless constructor.
 */
namespace Xf.Droid.Controls.Images
{
    class ImageConverter
    {
        public ImageConverter()
        {
        }
    }
}
