// Stand-in for Xamarin.Forms.Platform.Android: keeps a renderer for each view on screen that has one, and
// instead of drawing, prints the page on screen and passes a person's tap to the view under it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Xamarin.Forms.Platform.Android
{
    public static class Platform
    {
        static readonly Dictionary<Type, Type> rendererTypes = new Dictionary<Type, Type>();
        static readonly Dictionary<VisualElement, IVisualElementRenderer> renderers = new Dictionary<VisualElement, IVisualElementRenderer>();

        internal static void RegisterRenderer(Type view, Type renderer) => rendererTypes[view] = renderer;

        internal static void SetPage(Page old, Page page)
        {
            if (old != null)
            {
                Detach(old);
                old.SendDisappearing();
            }
            if (page == null) return;
            Attach(page);
            page.SendAppearing();
        }

        internal static void Attach(Element element)
        {
            foreach (var view in Walk(element).OfType<VisualElement>())
            {
                var type = RendererType(view.GetType());
                if (type == null || renderers.ContainsKey(view)) continue;
                var renderer = (IVisualElementRenderer)Activator.CreateInstance(type);
                renderers[view] = renderer;
                renderer.SetElement(view);
            }
        }

        internal static void Detach(Element element)
        {
            foreach (var view in Walk(element).OfType<VisualElement>())
            {
                if (renderers.Remove(view, out var renderer)) renderer.Dispose();
            }
        }

        static Type RendererType(Type type)
        {
            for (; type != null; type = type.BaseType)
            {
                if (rendererTypes.TryGetValue(type, out var renderer)) return renderer;
            }
            return null;
        }

        static IEnumerable<Element> Walk(Element element)
            => new[] { element }.Concat(element.LogicalChildren.SelectMany(Walk));

        /// <summary>The visible elements of the page on screen, in drawing order, with their depth.</summary>
        static List<(VisualElement view, int depth)> OnScreen()
        {
            var list = new List<(VisualElement, int)>();
            void Add(Element element, int depth)
            {
                if (!(element is VisualElement view) || !view.IsVisible || view.Opacity <= 0) return;
                list.Add((view, depth));
                foreach (var child in element.LogicalChildren) Add(child, depth + 1);
            }
            var page = Application.Current?.MainPage;
            if (page != null) Add(page, 0);
            return list;
        }

        /// <summary>The page on screen: a line for each visible view, numbered for Tap.</summary>
        public static IList<string> Describe()
            => OnScreen().Select((e, i) => $"{i + 1,3} {new string(' ', e.depth * 2)}{Describe(e.view)}").ToList();

        static string Describe(VisualElement view)
        {
            var text = view.GetType().Name;
            if (renderers.TryGetValue(view, out var renderer) && renderer.NativeView != null) text += ": " + renderer.NativeView;
            switch (view)
            {
                case Image image when image.Source != null:
                    var source = image.Source.ToString() ?? string.Empty;
                    var i = source.LastIndexOf(".Images.", StringComparison.Ordinal);
                    text += " " + (i >= 0 ? source.Substring(i + ".Images.".Length) : source);
                    break;
                case ActivityIndicator indicator when indicator.IsRunning:
                    text += " (running)";
                    break;
            }
            if (!view.IsEnabled) text += " (disabled)";
            if (TapTarget(view) == view) text += " [tap]";
            return text;
        }

        /// <summary>The element that takes a tap on this one: itself or the nearest parent with a tap gesture.</summary>
        static View TapTarget(VisualElement view)
        {
            for (Element e = view; e != null; e = e.Parent)
            {
                if (e is VisualElement v && !v.IsEnabled) return null;
                if (e is View target && target.GestureRecognizers.OfType<TapGestureRecognizer>().Any()) return target;
            }
            return null;
        }

        /// <summary>A person taps view number N of Describe. False when there is no such view or it takes no tap.</summary>
        public static bool Tap(int number)
        {
            var list = OnScreen();
            if (number < 1 || number > list.Count) return false;
            var view = list[number - 1].view;
            var touched = renderers.TryGetValue(view, out var renderer);
            if (touched) ((global::Android.Views.View)renderer).PerformTouch();
            var target = TapTarget(view);
            if (target == null) return touched;
            foreach (var gesture in target.GestureRecognizers.OfType<TapGestureRecognizer>().ToList()) gesture.SendTapped(target);
            return true;
        }

        /// <summary>The topmost visible Android control of type T, e.g. the web view a person sees.</summary>
        public static T OnScreen<T>() where T : global::Android.Views.View
            => OnScreen().Select(e => renderers.TryGetValue(e.view, out var r) ? r.NativeView as T : null).LastOrDefault(v => v != null);
    }
}
