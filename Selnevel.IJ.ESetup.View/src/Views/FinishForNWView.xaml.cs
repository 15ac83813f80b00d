namespace Selnevel.IJ.ESetup.View.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// NW用の終了画面クラスです。
    /// </summary>
    public partial class FinishForNWView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FinishForNWView"/> class.
        /// コンストラクタ
        /// </summary>
        public FinishForNWView()
        {
            // Builds the network finish page; its body text is defined in XAML.
            this.InitializeComponent();
        }
    }
}
