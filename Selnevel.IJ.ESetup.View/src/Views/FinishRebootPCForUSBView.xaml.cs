namespace Selnevel.IJ.ESetup.View.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using Selnevel.IJ.Common.View.Properties;

    /// <summary>
    /// FinishRebootPCForUSBView.xaml の相互作用ロジック
    /// </summary>
    public partial class FinishRebootPCForUSBView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FinishRebootPCForUSBView"/> class.
        /// コンストラクタ
        /// </summary>
        public FinishRebootPCForUSBView()
        {
            // Builds the USB finish page shown after the computer restarts; its text lives in
            // XAML.
            this.InitializeComponent();
        }
    }
}
