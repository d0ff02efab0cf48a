/*
 * Draws a footer band image with a six-column grid of FooterButtons on top. The buttons are built
 * from FooterButtonSettings, and a new set replaces the current one only when the comparison
 * passes and the settings give exactly six buttons. Taps go to public Action fields by action
 * type; these fields are read at tap time, so the owner may assign them after construction.
 * Replacing the buttons leaves the new ones without tap handlers, so SetEventAction must be called
 * after each SetFooterButton, as ContentsPage does. The first column is shared by the back button
 * and a spinner that swap while loading.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;

using Xf.Controls;
using Xf.Controls.Footer;

using Core.Extensions;
using Core.EnumClass;
using Xf.Extensions;

using Domain;
using Domain.BL.Layout;
using Domain.BL.Footer;

namespace Xf.Page.Contents
{
    /// <summary>
    /// Footer メッセージ
    /// </summary>
    public class Footer : RelativeLayout
    {
        /// <summary>
        /// ボタンの最大数
        /// </summary>
        public const int MaxButtonNumber = 6;

        /// <summary>
        /// フッターの高さ
        /// </summary>
        public readonly int FooterHeight;

        /// <summary>
        /// 戻るボタン処理
        /// </summary>
        public Action TapBack;

        /// <summary>
        /// リロードボタン処理
        /// </summary>
        public Action TapReload;

        /// <summary>
        /// URLリンク
        /// </summary>
        public Action<object> TapUrlLink;

        /// <summary>
        /// サポート
        /// </summary>
        public Action TapSupport;

        /// <summary>
        /// JS実行
        /// </summary>
        public Action<object> TapCallbackJS;

        /// <summary>
        /// フッターレイアウト
        /// </summary>
        private RelativeLayout FooterLayout;

        /// <summary>
        /// ボタンレイアウト
        /// </summary>
        private Grid GridFooterMenuButton;

        /// <summary>
        /// フッターボタンリスト
        /// </summary>
        private List<FooterButton> ButtonList;

        /// <summary>
        /// ローディング
        /// </summary>
        private readonly ActivityIndicator LoadingIcon;



        /// <summary>
        /// Initializes a new instance of the <see cref="Footer"/> class.
        /// </summary>
        public Footer()
        {

            // Fixed at construction; sets this view's height, the band height and the grid row.
            FooterHeight = LayoutResolver.FooterHeight;
            FooterLayout = new RelativeLayout();
            // Padding and column spacing scale a 104-unit slice of the footer image to the screen,
            // split by seven. Example: ScreenWidth 375 and FooterImageWidth 750 give 104·375/750/7
            // ≈ 7.43 for each.
            GridFooterMenuButton = new Grid()
            {
                Padding = new Thickness(104d * Resolver.Device.ScreenWidth / LayoutResolver.FooterImageWidth / 7d, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                ColumnSpacing = 104d * Resolver.Device.ScreenWidth / LayoutResolver.FooterImageWidth / 7d
            };
            // Single row of footer height; VerticalOptions End keeps it at the bottom.
            GridFooterMenuButton.RowDefinitions.Add(new RowDefinition { Height = LayoutResolver.FooterHeight });
            // The star weights 88, 142 ×4 and 200 add up to 856. The first column gets about
            // 10.3%, each middle column about 16.6% and the last about 23.4% of the width left
            // after padding and spacing.
            GridFooterMenuButton.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(88, GridUnitType.Star) });
            GridFooterMenuButton.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(142, GridUnitType.Star) });
            GridFooterMenuButton.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(142, GridUnitType.Star) });
            GridFooterMenuButton.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(142, GridUnitType.Star) });
            GridFooterMenuButton.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(142, GridUnitType.Star) });
            GridFooterMenuButton.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(200, GridUnitType.Star) });

            // Stays empty until SetFooterData succeeds; SetButtonLayout indexes entries 0 to 5, so
            // it needs six.
            ButtonList = new List<FooterButton>();

            //ローディング
            LoadingIcon = new ActivityIndicator()
            {
                IsRunning = false,
                Color = Color.Black,
                Scale = Device.OnPlatform(1.6F, 1F, 1F)
            };

            //------基本設定----------
            //Footer
            HeightRequest = FooterHeight;
            // The width follows the device screen, not the parent layout.
            WidthRequest = Resolver.Device.ScreenWidth;

            //レイアウトの作成
            SetFooterLayout();

            //デフォルトメニューボタンの作成
            FooterButtonSettings defaultFooterSetting = new FooterButtonSettings();
            // SetButtonLayout below relies on the default information producing exactly six
            // buttons.
            defaultFooterSetting.Infomation = new DefaultFooterButton().DefaultInfomation;
            SetFooterData(defaultFooterSetting);
            // The default set is drawn with SetDefaultFooterButton; later sets use
            // SetFooterButton.
            SetDefaultButtonImage();
            SetButtonLayout();

            //各ボタンのAction登録
            SetEventAction();

        } //Constructor
        #region Initialize
        private void SetFooterLayout()
        {
            //帯レイアウト
            AbsoluteLayout tempImageLayout = new AbsoluteLayout();

            //帯画像
            FillImage footerBand = new FillImage("bg_footer_belt.png")
            {
                Aspect = Aspect.AspectFill,
                HeightRequest = FooterHeight,
                WidthRequest = LayoutResolver.WebViewWidth
            };
            // With proportional position, (0,1) anchors the band at the left and bottom edges at
            // its requested size.
            AbsoluteLayout.SetLayoutFlags(footerBand,
                AbsoluteLayoutFlags.XProportional |
                AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(footerBand, new Rectangle(0,1, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            tempImageLayout.Children.Add(footerBand);
            // The band layer is added before FooterLayout, so the buttons draw above it; both span
            // the full width and FooterHeight.
            Children.Add(tempImageLayout, Constraint.Constant(0), Constraint.Constant(0), // position X, Y
                Constraint.RelativeToParent((parent) => { return parent.Width; }),
                Constraint.Constant(FooterHeight));

            //各ボタン
            Children.Add(FooterLayout, Constraint.Constant(0), Constraint.Constant(0),
            Constraint.RelativeToParent((parent) => { return parent.Width; }),
            Constraint.Constant(FooterHeight));
        } //SetFooterLayout
        #endregion
        #region Display
        /// <summary>
        /// フッターボタンを変更及びイベントを作成します
        /// </summary>
        /// <param name="footerSettings">Footer settings.</param>
        public void SetFooterButton(FooterButtonSettings footerSettings)
        {
            // Continues only when ComparerTo returns true for at least one current button.
            if (!ComparingFooterButton(footerSettings))
            {
                return;
            }

            // Settings that do not give six buttons leave the current buttons and layout
            // untouched.
            if (!SetFooterData(footerSettings))
            {
                return;
            }
            SetButtonImage();
            SetButtonLayout();
        } //SetFooterButton

        /// <summary>
        /// 更新するフッターボタンの設定が変更されているかをチェック
        /// </summary>
        /// <returns><c>true</c>, if footer button is comparinged, <c>false</c> otherwise.</returns>
        /// <param name="footerSettings">Footer settings.</param>
        bool ComparingFooterButton(FooterButtonSettings footerSettings)
        {
            // Exists is false on an empty list, so with no buttons no update ever goes ahead.
            return ButtonList.Exists((FooterButton button) => footerSettings.ComparerTo(button.ButtonInfomation));
        } //ComparingFooterButton

        /// <summary>
        /// 更新するフッターボタンの設定をセットする
        /// </summary>
        /// <returns><c>true</c>, if footer data was set, <c>false</c> otherwise.</returns>
        /// <param name="footerSettings">Footer settings.</param>
        bool SetFooterData(FooterButtonSettings footerSettings)
        {
            try
            {
                var buttons = new List<FooterButton>();
                // Builds one FooterButton for each entry in the settings.
                footerSettings.ForEach(x => { buttons.Add(new FooterButton(x)); });
                // Example: five entries return false and keep the old ButtonList.
                if (buttons.Count != MaxButtonNumber)
                {
                    return false;
                }
                // The list is swapped only after the count check; the new buttons have no Tap
                // handler until SetEventAction runs.
                ButtonList = buttons;

            }
            catch (Exception exception)
            {
                throw exception;
            }

            return true;
        } //SetFooterData

        /// <summary>
        /// ボタンの画像を通常に戻した上で表示します
        /// </summary>
        void SetButtonImage()
        {
            // Redraws each button from its current ButtonInfomation, including its Enabled state.
            ButtonList.ForEach(x => { x.SetFooterButton(); });
        } //SetButtonImage

        /// <summary>
        /// デフォルトのボタンの画像を通常に戻した上で表示します
        /// </summary>
        void SetDefaultButtonImage()
        {
            ButtonList.ForEach(x => { x.SetDefaultFooterButton(); });
        } //SetDefaultButtonImage
        #endregion
        #region Setting

        /// <summary>
        /// ボタンのレイアウトをセットします
        /// </summary>
        void SetButtonLayout()
        {
            //ボタンのレイアウト作成
            GridFooterMenuButton.Children.Clear();
            // The grid is cleared first so that old buttons do not stay in it. Each button takes
            // column i of row 0, and the spinner is then added to column 0 on top of the first
            // button.
            GridFooterMenuButton.Children.Add(ButtonList[0], 0, 0); //レフト
            GridFooterMenuButton.Children.Add(ButtonList[1], 1, 0);
            GridFooterMenuButton.Children.Add(ButtonList[2], 2, 0);
            GridFooterMenuButton.Children.Add(ButtonList[3], 3, 0);
            GridFooterMenuButton.Children.Add(ButtonList[4], 4, 0); //五つ目
            GridFooterMenuButton.Children.Add(ButtonList[5], 5, 0); //六つ目

            //ローディング
            GridFooterMenuButton.Children.Add(LoadingIcon, 0, 0);

            //ボタンレイアウトは一度だけ追加する
            if (FooterLayout.Children.Contains(GridFooterMenuButton))
            {
                return;
            }
            // The grid goes into FooterLayout only on the first call; later calls only refill its
            // children.
            FooterLayout.Children.Add(GridFooterMenuButton, Constraint.Constant(0), Constraint.Constant(0),
            Constraint.RelativeToParent((parent) => { return parent.Width; }),
            Constraint.RelativeToParent((parent) => { return parent.Height; }));
            
        } //SetButtonLayout

        /// <summary>
        /// ボタンのイベント設定
        /// </summary>
        public void SetEventAction()
        {

            // Tap is assigned rather than added to, so calling this again replaces handlers
            // instead of stacking them.
            ButtonList.ForEach((x) =>
            {
                x.Tap = (object sender, EventArgs e) =>
                {
                    // Disabled buttons ignore taps silently; SetActiveFooterButton is what
                    // disables them here.
                    if (!x.ButtonInfomation.Enabled)
                    {
                        return;
                    }

                    // Action types not listed do nothing.
                    switch (x.ButtonInfomation.FooterButtonAction.ActionType)
                    {
                        //戻る
                        case FooterButtonActionType.Back:
                            TapBack?.Invoke();
                            break;
                        
                        //リロード
                        case FooterButtonActionType.Reload:
                            TapReload?.Invoke();
                            break;
                        
                        //URLリンク
                        case FooterButtonActionType.UrlLink:
                            // UrlLink and CallbackJS pass the tapped button as the argument, so
                            // the receiver can read its settings.
                            TapUrlLink?.Invoke(sender);
                            break;
                        
                        //サポート
                        case FooterButtonActionType.NavigateSupport:
                            TapSupport?.Invoke();
                            break;

                        case FooterButtonActionType.CallbackJS:
                            TapCallbackJS?.Invoke(sender);
                            break;
                    }
                };//x.Tap

            }); //ButtonList.ForEach

        } //SetEventAction
        #endregion
        #region PublicValue

        /// <summary>
        /// 通信開始のタイミングでやる
        /// </summary>
        public void OnStartLoading()
        {
            //戻るボタンアイコンをHide
            ButtonList[0].IsVisible = false;

            // The spinner appears in the back button's cell while the button is hidden.
            LoadingIcon.IsRunning = true;
            LoadingIcon.IsVisible = true;
        }

        /// <summary>
        /// 通信終了のタイミングでやる
        /// </summary>
        public void OnFinishLoading()
        {
            LoadingIcon.IsRunning = false;
            LoadingIcon.IsVisible = false;
            // Reverses OnStartLoading; both index ButtonList[0], so they need a non-empty list.
            ButtonList[0].IsVisible = true; //戻るボタンアイコンをDisplay
        }
        
        
        /// <summary>
        /// JS実行フッターボタンの表示を変更する
        /// </summary>
        public void SetActiveFooterButton()
        {
            // Disables and redraws every CallbackJS button and leaves the others untouched; no
            // method in this class sets Enabled back to true.
            ButtonList.ForEach(x =>
            {
                if (x.ButtonInfomation.FooterButtonAction.ActionType != FooterButtonActionType.CallbackJS)
                {
                    return;
                }
                x.ButtonInfomation.Enabled = false;
                x.SetFooterButton();
            });
        } //SetActiveFooterButton
        #endregion
    } //class Footer
} //namespace Xf.Page.Contents
