using System;
using System.Threading.Tasks;
using Core.Extensions;
using Xamarin.Forms;
using Xf.Controls;

namespace Xf.Page.StartUp
{
    class AttentionImage : FillImage
    {
        private bool hasShown;
        private bool hasDissapeared;
        private bool isDissapeareable;
        public Action Dissapeared;

        public AttentionImage() : base("attention.jpg")
        {
        }

        /// <summary>
        /// 注意画像を表示します。
        /// </summary>
        public async Task StartAnimation()
        {
            if (hasDissapeared)
                return;
            await this.FadeIn(length: 500);
            hasShown = true;
            if (hasDissapeared)
                return;
            await Task.Delay(1000);
        }

        /// <summary>
        /// 消滅アニメーションを開始します。
        /// </summary>
        private async Task AnimateDissapear()
        {
            if (hasDissapeared)
                return;
            await Task.Delay(4000);
            await this.FadeOut(length: 1000);
            await Dissapear();
        }

        /// <summary>
        /// 消滅できるようにする。
        /// </summary>
        public async Task SetDissapearable()
        {
            if (isDissapeareable)
                return;

            isDissapeareable = true;
            this.AddTapGesture(async () =>
            {
                Device.BeginInvokeOnMainThread(() => IsEnabled = false);
                await Dissapear();
                if (!hasDissapeared)
                    IsEnabled = true;
            });

            if (!hasShown)
                return;
            await AnimateDissapear();
        }

        /// <summary>
        /// 消滅を開始する。
        /// </summary>
        private async Task Dissapear()
        {
            await Task.Delay(100);
            if (hasDissapeared || !isDissapeareable)
                return;
            hasDissapeared = true;
            await Task.Delay(500);
            Dissapeared?.Invoke();
        }
    }
}
