using System.Threading.Tasks;
using Core.Extensions;
using Domain;
using Domain.BL.AppliVersion;
using Domain.BL.Error;
using Domain.BL.Store;
using Domain.Config.Message;
using static Domain.GameRegistry;
using Xamarin.Forms;
using Xf.Controls.UserDialogs;
using Xf.Page.Contents;
using Xf.Page.IntroductionMovie;
using Xf.Page.NonmemberTop;

namespace Xf.Page.StartUp
{
    internal partial class StartUpPage : PageBase
    {
        private readonly RelativeLayout mainLayout;
        private readonly LogoImage logo = new LogoImage();
        private readonly AttentionImage attention = new AttentionImage();

        public StartUpPage()
        {
            ExecuteStartUpTask();
            logo.Dissapeared = OnLogoDissapeared;
            attention.Dissapeared = OnAttentionDissapeared;


            mainLayout = new RelativeLayout { BackgroundColor = Color.White };
            mainLayout.AddFilledChild(logo);



            Content = mainLayout;
        }

        #region OnAction

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await Task.Delay(200);
            await logo.StartAnimation();
        }

        private async Task OnLogoDissapeared()
        {
            Device.BeginInvokeOnMainThread(() =>
                                           {
                                               mainLayout.Children.Remove(logo);
                                               mainLayout.AddFilledChild(attention);
                                               mainLayout.BackgroundColor = Color.Black;
                                           });

            await Task.Delay(200);
            await attention.StartAnimation();
        }

        private void OnAttentionDissapeared()
        {
            NavigateNextPage();
        }

        #endregion

        /// <summary>
        /// アップデートの確認
        /// </summary>
        /// <returns></returns>
        private async Task ExecuteUpdateTask()
        {
            if (!GameRegistry.VersionUpdater.IsUpdateTarget)
               return;

            while(true)
            {
                var result = true;
                switch (GameRegistry.VersionUpdater.mode)
                {
                    case VersionUpdateMode.Force:
                        await UserDialog.AlertAsync<AppForceUpdateMessage>();
                        break;
                    case VersionUpdateMode.Optional:
                        result = await UserDialog.ConfirmAsync<AppUpdateMessage>();
                        break;
                    default:
                        return;
                }

                if(result)
                    DependencyService.Get<ILaunchStore>().OpenStore();
                else
                    break;
            }


        }

        /// <summary>
        /// 次ページへ遷移する
        /// </summary>
        private void NavigateNextPage()
        {
            mainLayout.Children.Remove(logo);

            if (!Player.IsMember)
            {
                try
                {
                    NavigatePage(new IntroductionMoviePage());
                }
                catch (System.Exception e)
                {
                    ErrorHandler.Handle(e);
                    NavigatePage(new NonmemberTopPage());
                }
            }
            else
            {
                NavigatePage(new ContentsPage());
            }
        }
    }
}
