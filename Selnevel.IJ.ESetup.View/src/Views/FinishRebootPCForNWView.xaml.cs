namespace Selnevel.IJ.ESetup.View.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using Selnevel.IJ.Common.View.Properties;

    /// <summary>
    /// NW用の再起動後終了画面クラスです。
    /// </summary>
    public partial class FinishRebootPCForNWView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FinishRebootPCForNWView"/> class.
        /// コンストラクタ
        /// </summary>
        public FinishRebootPCForNWView()
        {
            // Builds the network finish page shown after the computer restarts; its text lives in
            // XAML.
            this.InitializeComponent();
        }
    }
}
