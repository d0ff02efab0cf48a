using Xf.Page;
using Xf.Page.StartUp;

namespace Xf
{
    public class MainApp : Xamarin.Forms.Application
    {
		public MainApp()
		{
		    Domain.Resolver.AppliInfo.IsActive = true;
		}

        private void SetMainPage(PageBase page)
        {
            page.NavigatingPage += (s, e) => SetMainPage(e.Page);
            MainPage = page;
        }
        
        protected override void OnStart()
        {
            SetMainPage(new StartUpPage());
            Domain.Resolver.AppliInfo.IsActive = true;
            Domain.Resolver.NotificationField.DeletionPushNotificationField();
            Domain.BL.Ad.AdMeasurement.Initialize();
        }
        
        protected override void OnSleep()
        {
            Domain.Resolver.AppliInfo.IsActive = false;
            Domain.Resolver.OnSleep(this, new System.EventArgs());
        }

        protected override void OnResume()
        {
            Domain.Resolver.AppliInfo.IsActive = true;
            Domain.Resolver.NotificationField.DeletionPushNotificationField();
            Domain.Resolver.OnResume(this, new System.EventArgs());
            (MainPage as PageBase)?.OnResume();
        }
    }
}
