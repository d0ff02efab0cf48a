// Stand-in for Xamarin.Forms: visual elements, views, pages and the application.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public class VisualElement : Element
    {
        public bool IsVisible { get; set; } = true;
        public bool IsEnabled { get; set; } = true;
        public double Opacity { get; set; } = 1;
        public double Scale { get; set; } = 1;
        public double TranslationX { get; set; }
        public double TranslationY { get; set; }
        public double Width { get; internal set; } = -1;
        public double Height { get; internal set; } = -1;
        public double WidthRequest { get; set; } = -1;
        public double HeightRequest { get; set; } = -1;
        public Color BackgroundColor { get; set; } = Color.Default;
    }

    public class View : VisualElement
    {
        public IList<IGestureRecognizer> GestureRecognizers { get; } = new List<IGestureRecognizer>();
        public LayoutOptions HorizontalOptions { get; set; } = LayoutOptions.Fill;
        public LayoutOptions VerticalOptions { get; set; } = LayoutOptions.Fill;
    }

    public class Page : VisualElement
    {
        protected virtual void OnAppearing()
        {
        }

        protected virtual void OnDisappearing()
        {
        }

        protected virtual bool OnBackButtonPressed() => false;

        public bool SendBackButtonPressed() => OnBackButtonPressed();

        internal void SendAppearing() => OnAppearing();

        internal void SendDisappearing() => OnDisappearing();
    }

    public class ContentPage : Page
    {
        View content;

        public View Content
        {
            get { return content; }
            set
            {
                if (content != null) Release(content);
                content = value;
                if (value != null) Adopt(value);
            }
        }

        internal override IEnumerable<Element> LogicalChildren => content == null ? Array.Empty<Element>() : new Element[] { content };
    }

    public class Application : Element
    {
        Page mainPage;

        public static Application Current { get; set; }

        /// <summary>Set by the platform: the page on screen changed.</summary>
        internal static Action<Page, Page> MainPageChanged;

        public Page MainPage
        {
            get { return mainPage; }
            set
            {
                var old = mainPage;
                mainPage = value;
                MainPageChanged?.Invoke(old, value);
            }
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnSleep()
        {
        }

        protected virtual void OnResume()
        {
        }

        internal void SendStart() => OnStart();

        internal void SendSleep() => OnSleep();

        internal void SendResume() => OnResume();
    }
}
