using Android.Content;
using Domain;
using Domain.BL.Store;
using Xamarin.Forms;

[assembly: Dependency(typeof(Xf.Droid.LaunchStore))]

namespace Xf.Droid
{
    /// <summary>
    /// ストアのアプリページを開く
    /// </summary>
    public class LaunchStore : ILaunchStore
    {
        public void OpenStore()
        {
            Forms.Context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(Resolver.AppConfig.OsPlatFormStore)));
        }
    }
}
