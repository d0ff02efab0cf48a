using System;
using System.Threading.Tasks;
using Domain;
using Domain.BL.Error;
using Domain.BL.Game;
using Domain.BL.Layout;
using Domain.BL.Member;
using Domain.Config.Message;
using Xamarin.Forms;
using Xf.Controls;
using Xf.Controls.UserDialogs;
using Xf.Page.Contents;
using Xf.Page.Transfer;

namespace Xf.Page.NonmemberTop
{
    /// <summary>
    /// 非会員トップページ (ゲーム開始・データ引継ぎ).
    /// </summary>
    public class NonmemberTopPage : PageBase
    {
        private readonly RelativeLayout mainLayout = new RelativeLayout { BackgroundColor = Color.Black };

        public NonmemberTopPage()
        {
            var startButton = new ImageButton("btn_game_start.png");
            startButton.Tap += OnTapStart;
            var transferButton = new ImageButton("btn_data_transfer.png");
            transferButton.Tap += (s, e) => NavigatePage(new TransferPage());

            mainLayout.Children.Add(new FillImage("bg_nonmember_top.jpg") { Aspect = Aspect.AspectFill },
                Constraint.Constant(LayoutResolver.NonmemberTopXConstraint),
                Constraint.Constant(0),
                Constraint.RelativeToParent(parent => LayoutResolver.NonmemberTopWidth),
                Constraint.RelativeToParent(parent => parent.Height));
            AddButton(startButton, 0.68);
            AddButton(transferButton, 0.82);

            Content = mainLayout;
        }

        /// <summary>
        /// 背景画像の幅に合わせてボタンを配置する.
        /// </summary>
        /// <param name="button">ボタン.</param>
        /// <param name="yRate">画面の高さに対するボタンの位置.</param>
        private void AddButton(View button, double yRate)
        {
            mainLayout.Children.Add(button,
                Constraint.Constant(LayoutResolver.NonmemberTopXConstraint + LayoutResolver.NonmemberTopWidth * 0.1),
                Constraint.RelativeToParent(parent => parent.Height * yRate),
                Constraint.RelativeToParent(parent => LayoutResolver.NonmemberTopWidth * 0.8),
                Constraint.RelativeToParent(parent => LayoutResolver.NonmemberTopWidth * 0.2));
        }

        /// <summary>
        /// ゲーム開始ボタン押下時処理.
        /// 復旧データがあれば、データ復旧か初めからスタートかを確認する.
        /// </summary>
        private async void OnTapStart(object s, EventArgs e)
        {
            mainLayout.IsEnabled = false;
            try
            {
                if (!GameRegistry.RecoveryData.Exists)
                {
                    await StartNewGameAsync();
                }
                else if (await UserDialog.ConfirmAsync<GameStartMessage>())
                {
                    await RestoreGameAsync();
                }
                else if (await UserDialog.ConfirmAsync<InitializationConfirmationMessage>())
                {
                    await StartNewGameAsync();
                }
            }
            catch (FailedToRestoreException)
            {
                await UserDialog.AlertAsync<RestoreErrorMessage>();
            }
            catch (Exception ex)
            {
                ErrorHandler.Handle(ex);
                await UserDialog.AlertCommunicationErrorAsync();
            }
            mainLayout.IsEnabled = true;
        }

        /// <summary>
        /// データを復旧してコンテンツページへ遷移する.
        /// </summary>
        private async Task RestoreGameAsync()
        {
            if (!await UserDialog.ConfirmAsync<RestoreConfirmationMessage>())
                return;
            await new GameRestoreTask().RunAsync();
            NavigatePage(new ContentsPage(true));
        }

        /// <summary>
        /// 初めからゲームを開始してコンテンツページへ遷移する.
        /// </summary>
        private async Task StartNewGameAsync()
        {
            await new GameStartTask().RunAsync();
            NavigatePage(new ContentsPage(true));
        }
    }
}
