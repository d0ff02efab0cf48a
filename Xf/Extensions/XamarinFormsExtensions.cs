using Xf.Controls;

using Xamarin.Forms;

using Core.Extensions;

namespace Xf.Extensions
{
    /// <summary>
    /// Xamarin forms extensions.
    /// </summary>
    public static class XamarinFormsExtensions
    {
        /// <summary>
        /// The screen lock.
        /// </summary>
        public static RelativeLayout ScreenLock = new RelativeLayout { BackgroundColor = Color.FromRgba(0, 0, 0, 0) };

        /// <summary>
        /// The screen loading.
        /// </summary>
        public static RelativeLayout ScreenLoading = new RelativeLayout { BackgroundColor = Color.FromRgba(0, 0, 0, 96) };

        /// <summary>
        /// The loading icon.
        /// </summary>
        public static ActivityIndicator LoadingIcon = new ActivityIndicator
        {
            IsRunning = false,
            Color = Color.White
        };

        /// <summary>
        /// Sets the back ground image.
        /// </summary>
        /// <param name="layout">Layout.</param>
        /// <param name="filename">Filename.</param>
        public static void SetBackGroundImage(this RelativeLayout layout, string filename)
        {
            // AspectFill scales the image to cover the whole area, cropping whatever overflows.
            var image = new ResourceLoadableImage(filename) { Aspect = Aspect.AspectFill };
            layout.AddFilledChild(image);
        } //SetBackGroundImage

        /// <summary>
        /// Sets the back ground fit image.
        /// </summary>
        /// <param name="layout">Layout.</param>
        /// <param name="filename">Filename.</param>
        public static void SetBackGroundFitImage(this AbsoluteLayout layout, string filename)
        {
            var image = new ResourceLoadableImage(filename)
            {
                Aspect = Aspect.AspectFit
            };
            // With all four proportional flags, the bounds (0, 0, 1, 1) mean the layout's full
            // width and height. AspectFit then keeps the whole image visible inside that area.
            AbsoluteLayout.SetLayoutFlags(image,
                AbsoluteLayoutFlags.XProportional |
                AbsoluteLayoutFlags.YProportional |
                AbsoluteLayoutFlags.HeightProportional |
                AbsoluteLayoutFlags.WidthProportional);
            AbsoluteLayout.SetLayoutBounds(image, new Rectangle(0, 0, 1, 1));
            layout.Children.Add(image);
        } //SetBackGroundFitImage

        /// <summary>
        /// Start over screen
        /// </summary>
        /// <param name="layout">Layout.</param>
        public static void OnStartOverLayToScreen(this RelativeLayout layout)
        {
            // The layout argument is ignored. This toggles the single static ScreenLock, which is
            // black at alpha 0 and so fully transparent.
            ScreenLock.IsVisible = true;
        }

        /// <summary>
        /// Finish over screen
        /// </summary>
        /// <param name="layout">Layout.</param>
        public static void OnFinishOverLayToScreen(this RelativeLayout layout)
        {
            // Affects the same shared ScreenLock wherever it was added, not just this layout.
            ScreenLock.IsVisible = false;
        } //OnFinishOverLayToScreen


        /// <summary>
        /// ローディングアイコンを作成
        /// </summary>
        /// <param name="layout">Layout.</param>
        public static void SetLoadingIcon(this RelativeLayout layout)
        {
            // Adds the one shared static LoadingIcon sized to the parent. The width and height
            // constraints are re-evaluated whenever the parent's size changes.
            layout.Children.Add(LoadingIcon, Constraint.Constant(0), Constraint.Constant(0),
                               Constraint.RelativeToParent((parent) => { return parent.Width; }),
                               Constraint.RelativeToParent((parent) => { return parent.Height; }));
        } //SetLoadingIcon

        /// <summary>
        /// ローディングを開始
        /// </summary>
        /// <param name="layout">Layout.</param>
        public static void OnStartLoadingOverLay(this RelativeLayout layout)
        {
            LoadingIcon.IsRunning = true;
            LoadingIcon.IsVisible = true;
            // ScreenLoading is black at alpha 96 of 255, about 38%, so content dims but still
            // shows through. These flags are static and shared across every layout.
            ScreenLoading.IsVisible = true;
        }

        /// <summary>
        /// ローディングを終了
        /// </summary>
        /// <param name="layout">Layout.</param>
        public static void OnFinishLoadingOverLay(this RelativeLayout layout)
        {
            // Reverses OnStartLoadingOverLay on the same shared instances, whichever layout it is
            // called on.
            LoadingIcon.IsRunning = false;
            LoadingIcon.IsVisible = false;
            ScreenLoading.IsVisible = false;
        }
    } //class XamarinFormsExtensions
} //namespace Xf.Extensions
