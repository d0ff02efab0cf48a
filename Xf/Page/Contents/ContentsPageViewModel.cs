using Domain.BL.Cache;
using Domain.BL.Contents;
using Domain.BL.Error;
using Domain.BL.Footer;
using Domain.BL.JsApi;
using Domain.BL.LinkApi;
using Domain.BL.Sound;
using Domain.BL.Support;
using Domain.BL.Url;

using System;

namespace Xf.Page.Contents
{
    /// <summary>
    /// コンテンツページのJsApi・LinkApiを実行するビューモデル
    /// </summary>
    public class ContentsPageViewModel
    {
        /// <summary>
        /// JS実行
        /// </summary>
        public event EventHandler<string> OnInjectJs;

        /// <summary>
        /// フッター再構築
        /// </summary>
        public event EventHandler<FooterButtonResponse> OnRebuildFooter;

        /// <summary>
        /// ムービー再生
        /// </summary>
        public event EventHandler<MoviePlayResponse> OnPlayMovie;

        /// <summary>
        /// キャッシュクリア
        /// </summary>
        public event EventHandler OnClearCache;

        /// <summary>
        /// サポートメニュー表示
        /// </summary>
        public event EventHandler OnSupportMenu;

        private readonly ContentsUrlHandler urlHandler = new ContentsUrlHandler();

        public ContentsPageViewModel()
        {
            urlHandler.OnJsApiRequested += OnJsApiRequested;
            urlHandler.OnJsAppControlRequested += OnJsAppControlRequested;
        } //Constructor

        /// <summary>
        /// WebViewが開くURLをJsApi・LinkApiとして処理するか
        /// </summary>
        /// <returns>WebViewで読み込まないならtrue</returns>
        /// <param name="url">WebViewが開くURL</param>
        public bool ShouldOverrideUrlLoading(string url)
        {
            return urlHandler.ShouldHandle(new Uri(url));
        } //ShouldOverrideUrlLoading

        #region Api
        /// <summary>
        /// JsApiを実行し、結果をページへ伝えてからコールバックのJSを返す
        /// </summary>
        async void OnJsApiRequested(object sender, HandleUrlEventArgs e)
        {
            try
            {
                var controller = new JsApiController(e.Url);
                var response = await controller.ExecuteAsync();

                if (response is FooterButtonResponse)
                {
                    OnRebuildFooter?.Invoke(this, (FooterButtonResponse)response);
                }
                else if (response is MoviePlayResponse && response.Status == JsApiStatusCode.Success)
                {
                    OnPlayMovie?.Invoke(this, (MoviePlayResponse)response);
                }
                else if (response is CacheClearResponce)
                {
                    OnClearCache?.Invoke(this, EventArgs.Empty);
                }
                else if (response is SupportOpenResponce)
                {
                    OnSupportMenu?.Invoke(this, EventArgs.Empty);
                }

                OnInjectJs?.Invoke(this, controller.BuildResponseScript());
            }
            catch (Exception ex)
            {
                ErrorHandler.Handle(ex);
            }
        } //OnJsApiRequested

        /// <summary>
        /// LinkApi (link:app_control@...) を実行する
        /// </summary>
        async void OnJsAppControlRequested(object sender, HandleUrlEventArgs e)
        {
            try
            {
                await new LinkApiController(e.Url).ExecuteAsync();
            }
            catch (Exception ex)
            {
                ErrorHandler.Handle(ex);
            }
        } //OnJsAppControlRequested
        #endregion
    } //class ContentsPageViewModel
} //namespace Xf.Page.Contents
