// Stand-in for Xamarin.Forms: animations end after their length with the final value set.
using System;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    /// <summary>Nothing is drawn between an animation's start and end, so an easing is only a name.</summary>
    public class Easing
    {
        public static readonly Easing Linear = new Easing();
        public static readonly Easing CubicIn = new Easing();
        public static readonly Easing CubicOut = new Easing();
    }

    public static class ViewExtensions
    {
        static async Task<bool> Animate(VisualElement view, uint length, Action end)
        {
            if (length > 0) await Task.Delay((int)length);
            end();
            return false;
        }

        public static Task<bool> FadeTo(this VisualElement view, double opacity, uint length = 250, Easing easing = null)
            => Animate(view, length, () => view.Opacity = opacity);

        public static Task<bool> ScaleTo(this VisualElement view, double scale, uint length = 250, Easing easing = null)
            => Animate(view, length, () => view.Scale = scale);

        public static Task<bool> TranslateTo(this VisualElement view, double x, double y, uint length = 250, Easing easing = null)
            => Animate(view, length, () => { view.TranslationX = x; view.TranslationY = y; });
    }
}
