using Domain.BL.Layout;
using Xamarin.Forms;
using Xf.Controls.Images;

namespace Xf.Views.Images
{
    public class LoadingImageView : RelativeLayout
    {
        public LoadingImageView()
        {
            BackgroundColor = Color.Black;
        }

        public void StartLoading()
        {
            var image = new XGifImage("now_loading.gif");

            Children.Add(image
                , Constraint.Constant(0)
                , Constraint.RelativeToParent(p => p.Height/4)
                , Constraint.RelativeToParent(p => LayoutResolver.WebViewWidth)
                , Constraint.RelativeToParent(p => 0.625*LayoutResolver.WebViewWidth));
            image.StartAnimation();

        }
    }
}
