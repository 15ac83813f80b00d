namespace Selnevel.IJ.ESetup.View.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// CheckPowerSupplyView.xaml の相互作用ロジック
    /// </summary>
    public partial class CheckPowerSupplyView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CheckPowerSupplyView"/> class.
        /// コンストラクタ
        /// </summary>
        public CheckPowerSupplyView()
        {
            // Builds the power-supply check page; it holds only the image defined in XAML.
            this.InitializeComponent();
        }
    }
}
