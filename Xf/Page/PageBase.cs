using System;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;

namespace Xf.Page
{
    public abstract class PageBase : ContentPage
    {
        [SuppressMessage("ReSharper", "PossibleNullReferenceException")]
        public void NavigatePage(PageBase page)
            => Device.BeginInvokeOnMainThread(() => NavigatingPage.Invoke(this, new NavigatePageEventArgs(page)));

        public event EventHandler<NavigatePageEventArgs> NavigatingPage;

        protected override void OnAppearing()
        {
            base.OnAppearing();
            OnResume();
        }

        public virtual void OnResume()
        {
        }

        /// <summary>
        ///     Androidの戻るボタンのハンドリング.
        /// </summary>
        /// <returns>端末標準の動作を抑止するならtrue,抑止しないならfalse.</returns>
        protected override bool OnBackButtonPressed()
            => false;
    }

    /// <summary>
    /// OnNavigationの引数.
    /// </summary>
    public class NavigatePageEventArgs : EventArgs
    {
        public PageBase Page { get; private set; }

        public NavigatePageEventArgs(PageBase page)
        {
            Page = page;
        }
    }
}
