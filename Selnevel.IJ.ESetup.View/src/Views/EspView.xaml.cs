/*
 * Shows a header above a text box, and gives the text box keyboard focus once the control is
 * loaded.
 */
using Selnevel.IJ.Common.View.Views;
using System.Windows.Controls;
using System.Windows.Input;

namespace Selnevel.IJ.ESetup.View.Views
{
    /// <summary>
    /// [Publish用ビュー] ESP テキスト入力ビュー
    /// </summary>
    public partial class EspView : UserControl
    {
        public EspView()
        {
            InitializeComponent();

            // Focus is set in Loaded because msg cannot take keyboard focus until it is in the
            // visual tree.
            Loaded += this.EspView_Loaded;
        }
        // フォーカスをセットする
        void EspView_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            Keyboard.Focus(this.msg);
        }
    }
}
