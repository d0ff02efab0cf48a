/*
 * Base activity that first runs the normal Forms result handling, then passes every activity
 * result, with the result code cast to int, on to Service.Droid.App.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Xamarin.Forms.Platform.Android;

namespace Xf.Droid
{
    [Activity]
    public class ActivityBase : FormsApplicationActivity
    {
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            Service.Droid.App.NotifyActivityResult(this, requestCode, (int)resultCode, data);
        }
    }
}
