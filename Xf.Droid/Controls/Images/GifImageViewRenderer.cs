/*
 * Android renderer for XGifImage. On first attachment it gives the shared element this renderer's
 * Start method as a delegate and installs a GifImageView. Shared code can then push GIF bytes and
 * start the animation.
 */
using Felipecsl.GifImageViewLibrary;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xf.Controls.Images;

[assembly: ExportRenderer(typeof(XGifImage), typeof(Xf.Droid.Controls.Images.GifImageViewRenderer))]

namespace Xf.Droid.Controls.Images
{
    class GifImageViewRenderer : ViewRenderer<XGifImage, GifImageView>
    {
        protected override void OnElementChanged(ElementChangedEventArgs<XGifImage> e)
        {
            base.OnElementChanged(e);

            // Setup is skipped when the change detaches an old element or there is no element, so
            // the delegate and the native view are wired only on a first attachment.
            if (e.OldElement != null || this.Element == null)
            {
                return;
            }

            if (e == null)
            {
                return;
            }

            Element.Start = this.Start;
            GifImageView imageView = new GifImageView(Xamarin.Forms.Forms.Context);
            this.SetNativeControl(imageView);
        }

        public void Start(byte[] bytes)
        {
            // Until SetNativeControl has run, Control is null and both calls are skipped without
            // error.
            this.Control?.SetBytes(bytes);
            this.Control?.StartAnimation();
        }
    }
}
