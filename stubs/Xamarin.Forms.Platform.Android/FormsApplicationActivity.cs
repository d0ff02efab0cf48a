// Stand-in for Xamarin.Forms.Platform.Android: the activity that starts the Application and tells it it sleeps and resumes.
using Android.App;
using Android.Content;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsApplicationActivity : Activity
    {
        Application application;
        bool started;
        bool sleeping;

        protected void LoadApplication(Application application)
        {
            this.application = application;
            Application.Current = application;
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (started) return;
            started = true;
            application?.SendStart();
        }

        protected override void OnPause()
        {
            base.OnPause();
            sleeping = true;
            application?.SendSleep();
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (!sleeping) return;
            sleeping = false;
            application?.SendResume();
        }

        public override void OnBackPressed()
        {
            if (application?.MainPage != null && application.MainPage.SendBackButtonPressed()) return;
            base.OnBackPressed();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
        }
    }
}
