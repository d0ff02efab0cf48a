// Stand-in for GifImageView (Felipecsl.GifImageViewLibrary): keeps the GIF it is given and whether it animates;
// the screen shows it as "GifImageView WxH (animating)".
using Android.Content;
using Android.Widget;

namespace Felipecsl.GifImageViewLibrary
{
    public class GifImageView : ImageView
    {
        byte[] gif;
        bool animating;

        public GifImageView(Context context) : base(context)
        {
        }

        public void SetBytes(byte[] bytes)
        {
            gif = bytes;
            animating = false;
        }

        public void StartAnimation() => animating = gif != null;

        /// <summary>The GIF's logical screen size (header bytes 6-9, little-endian).</summary>
        public override string ToString()
        {
            if (gif == null || gif.Length < 10 || gif[0] != (byte)'G') return "GifImageView";
            return $"GifImageView {gif[6] | gif[7] << 8}x{gif[8] | gif[9] << 8}" + (animating ? " (animating)" : string.Empty);
        }
    }
}
