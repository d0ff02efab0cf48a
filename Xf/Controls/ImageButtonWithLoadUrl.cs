using System;
using Domain.Config.Message;

namespace Xf.Controls
{
    using UserDialogs;

    /// <summary>
    /// Url指定でリンクするボタン
    /// </summary>
    class ImageButtonWithLoadUrl : ImageButton
    {
        /// <summary>
        /// Occurs when on load URL.
        /// </summary>
        public event EventHandler<Uri> OnLoadUrl;

        /// <summary>
        /// Gets the link URL.
        /// </summary>
        /// <value>The link URL.</value>
        Uri LinkUri{ get; }

        /// <summary>
        /// セルがタップ出来るかどうか
        /// </summary>
        public bool Enabled { get; set; } = true;

        #region Constructor
        public ImageButtonWithLoadUrl(string imageFileName, Uri linkUrl) : base(imageFileName)
        {
            LinkUri = linkUrl;
            Enabled = true;
            // The tap animation runs whether or not Enabled is set, because it happens in the base
            // class before Tap fires.
            Tap += (s, e) => {
                ErrorDisplayAlertIfNeeded();
            };
        } //Constructor
        #endregion
        #region OnTap
        /// <summary>
        /// エラー表示
        /// </summary>
        async void ErrorDisplayAlertIfNeeded()
        {
            // When disabled, shows the alert and returns, so OnLoadUrl is not raised for that tap.
            if (!Enabled)
            {
                await UserDialog.AlertAsync(new ButtonDisabledErrorMessage());
                return;
            }
            // Subscribers receive LinkUri as the event argument. It is whatever was passed to the
            // constructor, including null.
            OnLoadUrl?.Invoke(this, LinkUri);
        } //ErrorDisplayAlertIfNeeded
        #endregion
    } //class ImageButtonWithLoadUrl
} //namespace Xf.Controls
