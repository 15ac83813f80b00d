/*
 * Code-behind for a completion screen that gives its test-print button a minimum width of 239
 * device-independent units once the screen is loaded.
 */
using System.Windows;
using System.Windows.Controls;

namespace Selnevel.IJ.ESetup.View.Views
{
    /// <summary>
    /// SetupCompleteView.xaml の相互作用ロジック
    /// </summary>
    public partial class SetupCompleteView : UserControl
    {
        /// <summary>
        /// コンストラクター
        /// </summary>
        public SetupCompleteView()
        {
            InitializeComponent();
            Loaded += SetupCompleteView_Loaded;
        }

        /// <summary>
        /// ロードしたときのハンドラ
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void SetupCompleteView_Loaded(object sender, RoutedEventArgs e)
        {
            // ActualWidth is only measured after layout, so the check runs in Loaded. For example,
            // a 200-wide button becomes 239 and a 260-wide one is left as it is.
            if (testPrintButton.ActualWidth < 239d)
            {
                testPrintButton.Width = 239d;
            }
        }
    }
}
