/*
 * Code-behind for the USB-connection wait screen. After loading, it gives keyboard focus to the
 * manual button so keyboard input starts there.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Selnevel.IJ.ESetup.View.Views
{
    /// <summary>
    /// WaitConnectUSBView.xaml の相互作用ロジック
    /// </summary>
    public partial class WaitConnectUSBView : UserControl
    {
        /// <summary>
        /// コンストラクター
        /// </summary>
        public WaitConnectUSBView()
        {
            InitializeComponent();
            Loaded += WaitConnectUSBView_Loaded;
        }

        /// <summary>
        /// ロードしたイベント
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void WaitConnectUSBView_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded is used because keyboard focus can only land once the control is in the
            // loaded visual tree.
            Keyboard.Focus(manualButton);
        }
    }
}
