/*
 * Code-behind for a user control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Selnevel.IJ.ESetup.View.Views
{
    public partial class SendingInfoDetailsView : UserControl
    {
        public SendingInfoDetailsView()
        {
            InitializeComponent();
        }
    }
}
