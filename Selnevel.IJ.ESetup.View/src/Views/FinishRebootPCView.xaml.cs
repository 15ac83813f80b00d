/*
 * Code-behind for a control whose only content is a single text block, bodyText, declared in its
 * XAML.
 */
using System.Windows.Controls;

namespace Selnevel.IJ.ESetup.View.Views
{
    /// <summary>
    /// [Publish用ビュー] 再起動後レイアウト ESetup.FinishRebootPCView.xaml の相互作用ロジック
    /// </summary>
    public partial class FinishRebootPCView : UserControl
    {
        public FinishRebootPCView()
        {
            InitializeComponent();
        }
    }
}
