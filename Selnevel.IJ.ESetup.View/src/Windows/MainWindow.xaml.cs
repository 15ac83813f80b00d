/*
 * Hosts pages and popups in a scaling view box. The window maps the base class's page, popup and
 * focus-guard slots onto its named XAML elements, and on load it shrinks the view box to fit the
 * screen work area while keeping the content's aspect ratio. Message boxes and popups are shown
 * through RunOnUIThread. A popup is created from the type that the popup type maps to, takes the
 * current page content as its data context, and marks that page's view model as showing a popup.
 * The processing popup uses the same path.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Selnevel.IJ.Common.View.Properties;
using Selnevel.IJ.Common.View.Windows;
using Selnevel.IJ.Common.ViewModel.FactoryInterfaces;
using Selnevel.IJ.Common.ViewModel.ViewInterfaces;
using Selnevel.IJ.ESetup.AppModel.Properties;
using Selnevel.IJ.ESetup.View.MessageBox;
using Selnevel.IJ.ESetup.View.Properties;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.View.Windows
{
    /// <summary>
    /// メインウィンドウ
    /// </summary>
    public partial class MainWindow :
        MainWindowBase,
        IPopupHandler<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        /// <summary>変更開始通知処理の開始待ち時間[mSec]</summary>
        protected override int NotifyStartTime { get; set; } = ViewConstants.NotifyNavigateProcessingStartTime;

        /// <summary>変更開始通知処理の経過待ち時間[mSec]</summary>
        protected override int NotifyEndMinTime { get; set; } = ViewConstants.NotifyNavigateProcessingTimespan;

        #region Constructor

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="viewModelFactory">ViewModelのファクトリ</param>
        public MainWindow(IViewModelFactory viewModelFactory) : base(viewModelFactory)
        {
            this.InitializeComponent();
            this.Loaded += this.MainWindow_Loaded;
        }

        /// <summary>
        /// ウインドウロード完了イベント
        /// </summary>
        /// <param name="sender">Loadedのsender</param>
        /// <param name="e">Loadedの持つ引数</param>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // 内部の縦＆横表示倍率を取得
            if (SystemParameters.WorkArea.Width < this.viewBox.MaxWidth)
            {
                // If the work area is narrower than the view box limit, the width is capped to it
                // and the height follows the content ratio; for example, with content of 800x600,
                // MaxWidth 1366 and a work area 1280 wide, the result is MaxWidth 1280 and
                // MaxHeight 960.
                this.viewBox.MaxWidth = SystemParameters.WorkArea.Width;
                this.viewBox.MaxHeight = this.viewBox.MaxWidth * this.WindowContents.Height / this.WindowContents.Width;
            }

            // The height check runs after the width fit and counts the caption height, so both
            // fits can apply; continuing the example with a work area 900 high and a caption of
            // 23, 960 + 23 overflows, giving MaxHeight 877 and MaxWidth 877 * 800 / 600 = 1169.33.
            if (SystemParameters.WorkArea.Height < this.viewBox.MaxHeight + SystemParameters.WindowCaptionHeight)
            {
                this.viewBox.MaxHeight = SystemParameters.WorkArea.Height - SystemParameters.WindowCaptionHeight;
                this.viewBox.MaxWidth = this.viewBox.MaxHeight * this.WindowContents.Width / this.WindowContents.Height;
            }
        }

        #endregion

        #region Property

        /// <summary>
        /// Xamlのページコンテンツ
        /// </summary>
        public override ContentControl PageContentBase
        {
            // The base class reaches the XAML elements only through these overrides, so renaming
            // an element in XAML also requires changing them.
            get
            {
                return this.PageContent;
            }

            set
            {
                this.PageContent = value;
            }
        }

        /// <summary>
        /// Xamlのポップアップコンテンツ
        /// </summary>
        public override ContentControl PopupContentBase
        {
            get
            {
                return this.PopupContent;
            }

            set
            {
                this.PopupContent = value;
            }
        }

        /// <summary>
        /// ポップアップ時の領域ガードのグリッド
        /// </summary>
        protected override System.Windows.Controls.Grid FocusGuardBase
        {
            get
            {
                return this.FocusGuard;
            }

            set
            {
                this.FocusGuard = value;
            }
        }

        #endregion Property

        #region IPopupHandler<MessageBoxReturnType, MessageBoxType, PopupType> メンバー

        /// <summary>メッセージボックス表示</summary>
        /// <param name="messageBoxType">メッセージボックスの種類</param>
        /// <param name="message">メッセージの内容</param>
        /// <returns>メッセージボックスのクリック戻り値</returns>
        public MessageBoxReturnType ShowMessageBox(MessageBoxType messageBoxType, string message)
        {
            // The message box is created inside RunOnUIThread with this window passed to it, and
            // the button that was clicked is passed back as the return value.
            return this.RunOnUIThread(() =>
            {
                return ESetupMessageBox.Show(messageBoxType, message, this);
            });
        }

        /// <summary>ポップアップ表示</summary>
        /// <param name="popupType">ポップアップの種類</param>
        public void ShowPopupDialog(PopupType popupType)
        {
            // 初期化
            this.DisableExitButton();
            this.DisposeAndDeletePopup();

            this.RunOnUIThread(() =>
            {
                Type type;
                // A popup type with no dictionary entry shows nothing, even though the exit button
                // has already been disabled and the old popup removed.
                if (ViewDictionaries.PopupTypeDictionary.TryGetValue(popupType, out type))
                {
                    // The popup shares the page's content as its DataContext, so its bindings act
                    // on the same view model as the page beneath it.
                    var popup = Activator.CreateInstance(type) as System.Windows.Controls.UserControl;
                    popup.DataContext = this.PageContent.Content;
                    this.PopupContent.Content = popup;
                    this.FocusGuard.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);

                    // Only page content that implements IViewModelBase is told that a popup is
                    // showing; any other content is left unchanged.
                    var viewModelBase = this.PageContent.Content as Selnevel.IJ.Common.ViewModel.Base.IViewModelBase;
                    if (viewModelBase != null)
                    {
                        viewModelBase.IsPopupShow = true;
                    }
                }
            });
        }

        #endregion IPopupHandler<MessageBoxReturnType, MessageBoxType, PopupType> メンバー

        #region Virtual Method

        /// <summary>
        /// ウインドウ生成時の設定
        /// </summary>
        protected override void SetWindowStyle()
        {
            AppModelSettings.Settings.ApplicationWindowHandle = WindowStyler.GetWindowHandle(this);
            WindowStyler.HideCaptionButton(this);
            WindowStyler.DisableScaling(this);
        }

        /// <summary>
        /// 処理中ポップアップを表示
        /// </summary>
        protected override void ShowProcessingPopupDialog()
        {
            // 処理中ポップアップを表示
            this.ShowPopupDialog(PopupType.Processing);
        }

        #endregion Virtual Method
    }
}
