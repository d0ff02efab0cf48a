using System;
using System.Threading.Tasks;

using Android.Gms.Gcm;
using Android.Gms.Gcm.Iid;

using Domain.BL.Notification.Remote;

using Service.Droid.Config;

namespace Service.Droid.Notification.Remote
{
    /// <summary>
    /// GCMに端末を登録し、トークンをサーバーに送る
    /// </summary>
    public class DeviceTokenService : IDeviceTokenService
    {
        private readonly IPushNotificationListener listener;

        public DeviceTokenService(IPushNotificationListener listener)
        {
            this.listener = listener;
        }

        public async void Register()
        {
            try
            {
                var token = await Task.Run(() => InstanceID.GetInstance(App.Instance).GetToken(PushConfig.SenderId, GoogleCloudMessaging.InstanceIdScope));
                this.listener.OnRegistered(token);
            }
            catch (Exception e)
            {
                this.listener.OnError(e.Message);
            }
        }
    }
}
