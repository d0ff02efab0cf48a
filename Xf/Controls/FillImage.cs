/*
 * Subclass of ResourceLoadableImage that only adds pass-through constructors.
 */
namespace Xf.Controls
{
    public class FillImage : ResourceLoadableImage
    {
        public FillImage() { }

        public FillImage(string file) : base(file)
        {

        }
    }
}
