// Stand-in for Xamarin.Forms.Platform.Android: a renderer pairs a view with its Android control.
using System;

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    internal interface IVisualElementRenderer : IDisposable
    {
        void SetElement(VisualElement element);

        global::Android.Views.View NativeView { get; }
    }

    public class ViewRenderer<TView, TNativeView> : global::Android.Views.ViewGroup, IVisualElementRenderer
        where TView : View where TNativeView : global::Android.Views.View
    {
        public ViewRenderer() : base(Forms.Context)
        {
        }

        public TView Element { get; private set; }

        public TNativeView Control { get; private set; }

        global::Android.Views.View IVisualElementRenderer.NativeView => Control;

        void IVisualElementRenderer.SetElement(VisualElement element)
        {
            var old = Element;
            Element = (TView)element;
            OnElementChanged(new ElementChangedEventArgs<TView>(old, Element));
        }

        protected void SetNativeControl(TNativeView control)
        {
            Control = control;
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Control?.Dispose();
            base.Dispose(disposing);
        }
    }
}
