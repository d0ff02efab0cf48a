using System;
using System.Threading.Tasks;
using Core.Extensions;
using Xamarin.Forms;
using Xf.Controls;

namespace Xf.Page.StartUp
{
    class LogoImage : FillImage
    {
        private bool hasDissapeared;
        public Func<Task> Dissapeared;

        public LogoImage() : base("logo.png")
        {
        }

        /// <summary>
        /// ロゴを表示着けます。
        /// </summary>
        public async Task StartAnimation()
        {
            this.AddTapGesture(async () =>
            {
                Device.BeginInvokeOnMainThread(() => IsEnabled = false);
                await Dissapear();
            });
            if (hasDissapeared)
                return;
            await Task.Delay(1000);
            if (hasDissapeared)
                return;
            await this.FadeOut(length: 2000);
            await Dissapear();
        }

        public async Task Dissapear()
        {
            if (hasDissapeared)
                return;
            hasDissapeared = true;
            await Task.Delay(500);
            Dissapeared?.Invoke();
        }
    }
}
