using System;

using Android.Content;
using Android.Media;

using Domain.BL.Sound;
using Domain.BL.User;

namespace Service.Droid.Sound
{
    /// <summary>
    /// マナーモードとヘッドセットの変化を受けて、音を鳴らせるかの変化を知らせる
    /// </summary>
    public class SoundStatus : BroadcastReceiver, ISoundStatus
    {
        private const string HeadsetState = "state";

        private readonly IDeviceService device;
        private bool enabled;

        public event EventHandler<bool> OnChangeEnabled;

        public SoundStatus(Context context, IDeviceService device)
        {
            this.device = device;
            this.enabled = this.IsEnabled;

            var filter = new IntentFilter(AudioManager.RingerModeChangedAction);
            filter.AddAction(Intent.ActionHeadsetPlug);
            context.RegisterReceiver(this, filter);
        }

        /// <summary>
        /// マナーモードでヘッドセットがない時だけ鳴らせない
        /// </summary>
        private bool IsEnabled => !(this.device.IsSilent && !this.device.IsHeadsetPlug);

        public override void OnReceive(Context context, Intent intent)
        {
            if (intent.Action == Intent.ActionHeadsetPlug)
            {
                this.device.IsHeadsetPlug = intent.GetIntExtra(HeadsetState, 0) == 1;
            }

            if (this.IsEnabled == this.enabled)
            {
                return;
            }
            this.enabled = this.IsEnabled;
            this.OnChangeEnabled?.Invoke(this, this.enabled);
        }
    }
}
