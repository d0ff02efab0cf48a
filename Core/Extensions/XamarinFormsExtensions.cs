/*
 * Adds Xamarin.Forms helpers: tap handlers built from a plain or async delegate, awaitable fade,
 * scale and slide animations with linear easing by default, and RelativeLayout placement that
 * stretches a child across its parent. The show animations first snap the view to its start state
 * with a zero-length animation, then make it visible and animate it. The hide animations animate
 * first and only then set IsVisible to false.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Core.Extensions
{
	public static class XamarinFormsExtensions
	{
		public static void AddTapGesture(this View view, Action action)
		{
            view.GestureRecognizers.Add(new TapGestureRecognizer { 
                Command=new Command(action) 
            });
        }

        /// <summary>
        /// The async lambda becomes the Command's async void action, so an exception from
        /// taskAction is never returned to whoever added the gesture.
        /// </summary>
        public static void AddTapGesture(this View view, Func<Task> taskAction)
        {
            view.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(async () => await taskAction.Invoke())
            });
        }

        public static async Task FadeIn(this View view,uint length,Easing easing=null,double opacity=1.0)
        {
            easing = easing ?? Easing.Linear;
            await view.FadeTo(opacity, length, easing);
        }
        public static async Task FadeOut(this View view, uint length, Easing easing = null,double opacity=0.0)
        {
            easing = easing ?? Easing.Linear;
            await view.FadeTo(opacity, length, easing);
        }

        public static async Task ScaleIn(this View view, uint length, Easing easing = null)
        {
            easing = easing ?? Easing.Linear;
            // Shrinks the view to scale 0 instantly before it becomes visible, so it never flashes
            // at full size.
            await view.ScaleTo(0, 0, easing);
            view.IsVisible = true;
            await view.ScaleTo(1, length, easing);
        }
        public static async Task ScaleOut(this View view, uint length, Easing easing = null)
        {
            easing = easing ?? Easing.Linear;
            await view.ScaleTo(0, length, easing);
            view.IsVisible = false;
        }


        public static async Task SlideToLeftShow(this View view,uint length,Easing easing=null,double scale=1.0)
        {
            easing = easing ?? Easing.Linear;
            // Places the view one width to the right at once, then slides it left to its normal
            // position.
            await view.TranslateTo(view.Width, 0, 0, easing);
            view.IsVisible = true;
            await view.TranslateTo(0, 0, length, easing);
        }

        public static async Task SlideToRightHide(this View view, uint length, Easing easing = null,double scale=0.0)
        {
            easing = easing ?? Easing.Linear;
            // Moves the view right by its own width before hiding it.
            await view.TranslateTo(view.Width, 0, length, easing);
            view.IsVisible = false;
        }

        public static void AddFilledChild(this RelativeLayout layout,View view)
        {
            layout.Children.Add(view,
                Constraint.Constant(0),
                Constraint.Constant(0),
                Constraint.RelativeToParent(parent => parent.Width),
                Constraint.RelativeToParent(parent => parent.Height)
                );
        }

        /// <summary>
        /// A null height constraint lets the child keep its own height while it matches the
        /// parent's width.
        /// </summary>
        public static void AddFilledWidthChild(this RelativeLayout layout, View view)
        {
            layout.Children.Add(view,
                Constraint.Constant(0),
                Constraint.Constant(0),
                Constraint.RelativeToParent(parent => parent.Width),
                null
                );
        }
    }
}
