/*
 * Once loaded, the view makes the location service setting control at least a fixed minimum width
 * and gives it keyboard focus.
 */
namespace Selnevel.IJ.ESetup.View.Views
{
    using System.Windows;
    using System.Windows.Input;
    using Selnevel.IJ.Common.View.Views;

    /// <summary>NW用の位置情報設定サービスON設定誘導画面クラスです。</summary>
    public partial class InductionLocationServiceView : DirectionFocusUserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InductionLocationServiceView"/> class.
        /// コンストラクタ
        /// </summary>
        public InductionLocationServiceView()
        {
            // The width check waits for Loaded because ActualWidth is only measured after layout
            // and would still be zero in the constructor.
            this.InitializeComponent();

            // WPFロード時イベント
            this.Loaded += this.InductionLocationServiceView_Loaded;
        }

        /// <summary>位置情報設定サービスONの設定画面のロード時イベント</summary>
        /// <param name="sender">引数</param>
        /// <param name="e">引数</param>
        private void InductionLocationServiceView_Loaded(object sender, RoutedEventArgs e)
        {
            // 言語違いを考慮して幅調整
            if (this.locationServiceSetting.ActualWidth < 239.0)
            {
                // The measured width depends on the current language's text, so only narrower
                // results are widened; for example 200 becomes a fixed Width of 239, while 260 is
                // left as laid out.
                this.locationServiceSetting.Width = 239.0;
            }

            // 決定処理矢印の分離するためフォーカス設定
            Keyboard.Focus(this.locationServiceSetting);
        }
    }
}
