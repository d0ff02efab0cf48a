using System;
using System.Threading.Tasks;
using Domain;
using Domain.AppliReport;
using Domain.BL.Ad;
using Domain.BL.Device;
using Domain.BL.Error;
using Domain.BL.Maintenance;
using Domain.BL.StartUp;
using Domain.BL.Torritia;
using Domain.Config.Message;
using Xf.Controls.UserDialogs;
using ExecutionEnvironmentEnum = Domain.Config.ExecutionEnvironment.Environment;

namespace Xf.Page.StartUp
{
    internal partial class StartUpPage
    {
        /// <summary>
        /// 起動処理
        /// (環境選択、メンテナンス確認、起動タスク、アップデート確認、起動通知)
        /// 終わると注意画像を消せるようにする
        /// </summary>
        private async void ExecuteStartUpTask()
        {
            try
            {
#if DEBUG
                await SelectEnvironmentAsync();
#endif
                await RetryOnErrorAsync(WaitForMaintenanceEndAsync);
                await RetryOnErrorAsync(() => new StartUpTask().RunAsync());
                await ExecuteUpdateTask();
                await ActionExecutor.ExecuteTaskAsync(() => AdMeasurement.BrowserLaunchIfNeeded(GameRegistry.VersionUpdater.UpdateInfo));

                if (GameRegistry.Player.IsMember)
                {
                    SendStartUpNotices();
                }

                await attention.SetDissapearable();
            }
            catch (Exception e)
            {
                ErrorHandler.Handle(e);
            }
        }

        /// <summary>
        /// 接続する環境を選択する
        /// </summary>
        private async Task SelectEnvironmentAsync()
        {
            var environment = await UserDialog.SelectEnvironmentAsync();
            Domain.Resolver.AppConfig.InitializeEnvironment(environment);
            if (environment != ExecutionEnvironmentEnum.Production)
            {
                await UserDialog.AlertAsync<SandBoxAccessMessage>();
            }
        }

        /// <summary>
        /// メンテナンス中はお知らせを表示し、終わるまで確認を繰り返す
        /// </summary>
        private async Task WaitForMaintenanceEndAsync()
        {
            while ((await new MaintenanceRepository().FindStatusAsync()).IsMaintenance)
            {
                await UserDialog.AlertAsync<MaintenanseMessage>();
            }
        }

        /// <summary>
        /// 通信エラー時は通信エラーダイアログ(リトライ)を表示して再実行する
        /// </summary>
        /// <param name="task">実行する処理</param>
        private static async Task RetryOnErrorAsync(Func<Task> task)
        {
            while (true)
            {
                try
                {
                    await task();
                    return;
                }
                catch (Exception e)
                {
                    ErrorHandler.Handle(e);
                }
                await UserDialog.AlertCommunicationErrorAsync();
            }
        }

        /// <summary>
        /// 会員の起動時の通知・登録 (失敗しても起動は止めない)
        /// </summary>
        private static void SendStartUpNotices()
        {
            ActionExecutor.ExecuteTask(() => new TorritiaLog().SendAppStartNotify());
            ActionExecutor.ExecuteTask(() => new AdRepository().Register());
            ActionExecutor.ExecuteTask(() => new DeviceRepository().RegisterIdentifierKeyAsync());
            ActionExecutor.Execute(AppliReportService.RegisterIdentify);
            ActionExecutor.Execute(() => Domain.Resolver.DeviceTokenService.Register());
        }
    }
}
