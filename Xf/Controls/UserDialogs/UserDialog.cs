/*
 * Wraps the Acr.UserDialogs singleton in static helpers, so callers can show alerts, yes/no
 * confirmations and a loading indicator without touching the library. Message objects supply the
 * title, text and button labels. The generic overloads build a fresh message of type T through its
 * parameterless constructor and pass it on. SelectEnvironmentAsync lets the user choose a
 * connection environment from an action sheet.
 */
namespace Xf.Controls.UserDialogs
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Acr.UserDialogs;
    using Domain;
    using Domain.Config.ExecutionEnvironment;
    using Domain.Config.Message;
    using Xamarin.Forms;

    /// <summary>
    /// 共通ダイアログ表示パーツ群
    /// </summary>
    public static class UserDialog
    {
        /// <summary>
        /// 環境選択アラート
        /// </summary>
        /// <returns>選択した環境</returns>
        public static Task<Environment> SelectEnvironmentAsync()
        {
            // The completion source bridges the action sheet, which is shown later on the main
            // thread, to the caller; the returned task completes only once the user chooses or
            // dismisses the sheet.
            var tcs = new TaskCompletionSource<Environment>();

            // Keys are the labels shown in the sheet and map back to the chosen Environment.
            var map = new Dictionary<string, Environment>() { { "テスト", Environment.Test },  { "ローカル", Environment.Local }, { "本番", Environment.Production } };
            Device.BeginInvokeOnMainThread( async () =>
            {
                var result = await UserDialogs.Instance.ActionSheetAsync("接続する環境を選択してください。", null, null, map.Keys.ToArray());

                Environment environment;
                // A null result or any label not in the map falls back to Environment.Test.
                if( result != null && map.TryGetValue( result, out environment ) )
                {
                    tcs.SetResult(environment);
                }
                else
                {
                    // 未選択の場合はリリース固定とする。
                    tcs.SetResult(Environment.Test);
                }
            });
            return tcs.Task;
        }

        /// <summary>
        /// アラート
        /// </summary>
        /// <typeparam name="T">メッセージ内容</typeparam>
        /// <returns>ダイアログ操作イベントタスク</returns>
        public static async Task AlertAsync<T>()where T : IAlertMessage, new()
        {
            await AlertAsync(new T());
        }

        /// <summary>
        /// アラート
        /// </summary>
        /// <param name="message">メッセージ内容</param>
        /// <returns>ダイアログ操作イベントタスク</returns>
        public static async Task AlertAsync(IAlertMessage message)
        {
            // Completes when the user closes the alert.
            await UserDialogs.Instance.AlertAsync( message.Message, message.Title, message.Accept );
        }

        /// <summary>
        /// アラート
        /// </summary>
        /// <param name="message">メッセージ内容</param>
        /// <returns>ダイアログ操作イベントタスク</returns>
        public static async Task AlertAsync(string message)
        {
            // Shows only the text, with null given for the title and button label.
            await UserDialogs.Instance.AlertAsync( message, null, null );
        }

        /// <summary>
        /// 確認ダイアログ
        /// </summary>
        /// <typeparam name="T">確認ダイアログメッセージ内容</typeparam>
        /// <returns>はい = true / いいえ = false</returns>
        public static async Task<bool> ConfirmAsync<T>( )where T : IConfirmMessage, new()
        {
            return await ConfirmAsync( new T() );
        }

        /// <summary>
        /// 確認ダイアログ
        /// </summary>
        /// <param name="message">確認ダイアログメッセージ内容</param>
        /// <returns>はい = true / いいえ = false</returns>
        public static async Task<bool> ConfirmAsync( IConfirmMessage message )
        {
            // Resolves true when the user picks Accept and false for Cancel.
            return await UserDialogs.Instance.ConfirmAsync( message.Message, message.Title, message.Accept, message.Cancel );
        }

        /// <summary>
        /// 処理中を表示する
        /// </summary>
        /// <param name="title">処理中の際に出すダイアログのメッセージ</param>
        /// <param name="maskType">処理中の際に全画面で表示する場合の背景<see cref="MaskType"/></param>
        public static void ShowLoading(string title = null, MaskType? maskType = null)
        {
            // Stays up until HideLoading is called; both calls go to the same library instance.
            UserDialogs.Instance.ShowLoading(title, maskType);
        }

        /// <summary>
        /// 処理中表示を削除する
        /// </summary>
        public static void HideLoading()
        {
            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// 通信エラーダイアログ
        /// </summary>
        /// <returns>ダイアログ操作イベントタスク</returns>
        public static async Task AlertCommunicationErrorAsync()
        {
            await AlertAsync<CommunicationErrorMessage>();
        }
    }
}
