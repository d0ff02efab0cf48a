using Xamarin.Forms;

using Xf.Controls.UserDialogs;

using Domain;
using Domain.Config.Message;
using Domain.Config.Support;
using Domain.BL.Ad;
using Domain.BL.Charge;
using Domain.BL.Error;
using Domain.BL.Url;

using Core.Extensions;

using Newtonsoft.Json;

using System;
using System.Threading.Tasks;

namespace Xf.Page.Contents
{
    /// <summary>
    /// ページから開始された課金を処理するビューモデル
    /// </summary>
    public class ChargeViewModel
    {
        /// <summary>
        /// URL読み込み
        /// </summary>
        public event EventHandler<Uri> OnLoadUrl;

        private readonly ChargeUrlHandler urlHandler = new ChargeUrlHandler();

        /// <summary>
        /// 最後に課金を開始したビューモデル (ストアの結果はこれが受ける)
        /// </summary>
        private static ChargeViewModel requester;

        public ChargeViewModel()
        {
            urlHandler.OnStartChargeRequest += OnStartChargeRequest;
            Resolver.ChargeRequestService.OnReceiveResponse += (s, e) =>
            {
                if (requester != this) return;
                Device.BeginInvokeOnMainThread(() => Reflect(e.ChargeReflector));
            };
            Resolver.ChargeRequestService.OnRestart += (s, e) =>
            {
                if (requester != this) return;
                Device.BeginInvokeOnMainThread(() => RestartCharge(e.ChargeReflector));
            };
        } //Constructor

        /// <summary>
        /// 課金リクエストのURLか
        /// </summary>
        /// <returns>課金を開始したならtrue</returns>
        /// <param name="url">WebViewが開くURL</param>
        public bool ShouldOverrideUrlLoading(string url)
        {
            return urlHandler.ShouldHandle(new Uri(url));
        } //ShouldOverrideUrlLoading

        #region Charge
        /// <summary>
        /// 課金リクエスト (URLのクエリの課金ID・商品ID) をストアへ送る
        /// </summary>
        async void OnStartChargeRequest(object sender, HandleUrlEventArgs e)
        {
            try
            {
                var request = JsonConvert.DeserializeObject<ChargeRequest>(e.Url.ParseQueryToJson());
                if (!Resolver.ChargeRequestService.CanPayment)
                {
                    await UserDialog.AlertAsync<ChargeErrorMessage>();
                    return;
                }
                requester = this;
                await Resolver.ChargeRequestService.RequestAsync(request);
            }
            catch (Exception ex)
            {
                ErrorHandler.Handle(ex);
                await UserDialog.AlertAsync<ChargeErrorMessage>();
            }
        } //OnStartChargeRequest

        /// <summary>
        /// ストアの結果をサーバーへ反映し、コールバックURLを開く
        /// </summary>
        async void Reflect(IChargeReflector reflector)
        {
            try
            {
                var reflection = await reflector.ReflectAsync();
                if (reflection.IsSuccessful)
                {
                    await ActionExecutor.ExecuteTaskAsync(() => AdMeasurement.OnPurchaced(reflector.ProductId));
                    OnLoadUrl?.Invoke(this, reflection.CallbackUrl);
                    return;
                }
                await OnReflectFailed(reflector, reflection);
            }
            catch (Exception ex)
            {
                ErrorHandler.Handle(ex);
                await UserDialog.AlertAsync<ChargeErrorMessage>();
            }
        } //Reflect

        /// <summary>
        /// 反映に失敗した時、コールバックURL (またはお問い合わせ) を開く
        /// </summary>
        async Task OnReflectFailed(IChargeReflector reflector, ChargeReflection reflection)
        {
            //ストアのキャッシュを確認してもらう場合は、詳細でお問い合わせへ
            if (reflector.ShoudConfirmStoreCacheOnError
                && await UserDialog.ConfirmAsync<ShouldConfirmStoreCacheOnErrorMessage>())
            {
                OnLoadUrl?.Invoke(this, SupportConfig.ContactUrl);
                return;
            }
            OnLoadUrl?.Invoke(this, reflection.CallbackUrl);
        } //OnReflectFailed

        /// <summary>
        /// ストアに残っている購入済みのアイテムを反映する
        /// </summary>
        async void RestartCharge(IChargeReflector reflector)
        {
            try
            {
                var product = await Resolver.ProductGetService.Get(reflector.ProductId);
                await UserDialog.AlertAsync(new ConfirmRestartChargeMessage(reflector.ChargeId, product));
                var reflection = await reflector.ReflectAsync();
                if (!reflection.IsSuccessful)
                {
                    await OnReflectFailed(reflector, reflection);
                    return;
                }
                if (await UserDialog.ConfirmAsync<RestartChargeCompletedAndConfirmNavigateResultPageMessage>())
                {
                    OnLoadUrl?.Invoke(this, reflection.CallbackUrl);
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.Handle(ex);
                await UserDialog.AlertAsync<ChargeErrorMessage>();
            }
        } //RestartCharge
        #endregion
    } //class ChargeViewModel
} //namespace Xf.Page.Contents
