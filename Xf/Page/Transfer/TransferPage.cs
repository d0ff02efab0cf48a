using System;
using System.Threading.Tasks;
using Core.Extensions;
using Domain.BL.Api.Torritia;
using Domain.BL.Error;
using Domain.BL.Transfer;
using Domain.BL.Url;
using Domain.Config.Message;
using static Domain.GameRegistry;
using Xf.Controls.UserDialogs;
using Xf.Controls.Web;
using Xf.Page.Contents;
using Xf.Page.NonmemberTop;



namespace Xf.Page.Transfer
{
    public class TransferPage : WebViewPageBase
    {
        private readonly TransferUrlHandler urlHandler = new TransferUrlHandler();

        public TransferPage()
        {
            urlHandler.OnTransfer += OnTransfer;

            Content = mainLayout;
            SetSupportMenu();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            WebView.LoadUrl(TransferConfig.TopUrl);
        }

        protected override XWebView BuildWebView() => new XWebView()
        {
            UserAgent = Player.GetUserAgent(),
            ShouldOverrideUrlLoadingAction = url => urlHandler.ShouldHandle(new Uri(url)),
            OnPageStartedAction = () => OnStartLoading(),
            OnPageFinishedAction = () => OnFinishLoading(),
        };

        private async void OnTransfer(object sender, HandleUrlEventArgs e)
        {
            try
            {
                var service = new TransferService();
                await service.ReflectAsync(e.Url.ParseQueryToJson());
                await UserDialog.AlertAsync<TransferCompleteMessage>();
                NavigatePage(new ContentsPage());
            }
            catch (TorritiaApiStatusException)
            {
                await HandleAuthError();
            }
            catch (Exception ex)
            {
                await HandleSystemError();
                ErrorHandler.Handle(ex);
            }
        }

        private async Task HandleAuthError()
        {
            var isRetry = await UserDialog.ConfirmAsync<TransferErrorMessage>();
            if (isRetry) return;

            NavigateNonmemberTop();
        }

        private async Task HandleSystemError()
        {
            await UserDialog.AlertCommunicationErrorAsync();
            WebView.LoadUrl(TransferConfig.TopUrl);
        }

        private void NavigateNonmemberTop()
        {
            WebView.RemoveSessionCookies();
            NavigatePage(new NonmemberTopPage());
        }

        protected override void OnTapBack(object s, bool supportWasVisible)
        {
            if (supportWasVisible)
                return;

            if (WebView.TryGoBack())
                return;

            NavigateNonmemberTop();
        }
    }
}
