// Stand-in for Mono.Android: views and the window. Nothing is drawn.
using System;
using Android.Content;

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags { Fullscreen = 1024, KeepScreenOn = 128 }

    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public class Window : Java.Lang.Object
    {
        public WindowManagerFlags Flags { get; private set; }

        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;

        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;
    }

    public class View : Java.Lang.Object
    {
        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public virtual ViewStates Visibility { get; set; }

        public bool Enabled { get; set; } = true;

        public event EventHandler<TouchEventArgs> Touch;

        /// <summary>A person touches the view.</summary>
        internal void PerformTouch() => Touch?.Invoke(this, new TouchEventArgs(true));

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context)
        {
        }
    }
}
