using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xf.Controls
{
    using Core.Extensions;

    /// <summary>
    /// イメージボタン
    /// </summary>
    class ImageButton : ResourceLoadableImage
    {
        /// <summary>
        /// Occurs when tap.
        /// </summary>
        public event EventHandler Tap;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageButton"/> class.
        /// </summary>
        /// <param name="file">File.</param>
        public ImageButton(string file) : base(file)
        {
            SetEventHandler();
        }

        /// <summary>
        /// The parameterless constructor must also register OnTap, or Tap would never be raised.
        /// </summary>
        public ImageButton()
        {
            SetEventHandler();
        }

        void SetEventHandler()
        {
            this.AddTapGesture(OnTap);
        } //SetEventHandler


        /// <summary>
        /// Ons the tap.
        /// </summary>
        /// <returns>The tap.</returns>
        private async Task OnTap()
        {
            // Shrinks to 95% over 50 ms, then restores over 50 ms. Tap is raised only after both
            // awaits finish, so about 100 ms after the touch.
            await this.ScaleTo(0.95, 50, Easing.CubicOut);
            await this.ScaleTo(1.0, 50, Easing.CubicIn);
            Tap?.Invoke(this, new EventArgs());
        }
    } //class ImageButton
} //namespace Xf.Controls
