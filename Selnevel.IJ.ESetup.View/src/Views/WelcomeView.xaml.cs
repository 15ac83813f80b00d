/*
 * Code-behind for the welcome screen. On load it gives the start button a minimum width of 239
 * units and then focuses it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Selnevel.IJ.ESetup.View.Views
{
    /// <summary>
    /// WelcomeView.xaml の相互作用ロジック
    /// </summary>
    public partial class WelcomeView : UserControl
    {
        /// <summary>
        /// コンストラクター
        /// </summary>
        public WelcomeView()
        {
            InitializeComponent();
            Loaded += WelcomeView_Loaded;
        }

        /// <summary>
        /// ロードしたときのハンドラ
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void WelcomeView_Loaded(object sender, RoutedEventArgs e)
        {
            // Same minimum-width rule as the completion screen. For example, an ActualWidth of 180
            // sets Width to 239, while 300 keeps the layout width.
            if (startButton.ActualWidth < 239d)
            {
                startButton.Width = 239d;
            }
            // Focusing the start button lets Enter or Space activate it without tabbing to it
            // first.
            Keyboard.Focus(startButton);
        }
    }
}
