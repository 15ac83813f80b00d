using System.Windows.Controls;

namespace Selnevel.IJ.ESetup.View.Views
{
    /// <summary>
    /// Interaction logic for FinishForUSBView.xaml
    /// </summary>
    public partial class FinishForUSBView : UserControl
    {
        /// <summary>
        /// Constructor of FinishForUSBView.
        /// </summary>
        public FinishForUSBView()
        {
            // Everything on this page comes from the XAML; no code-behind logic is attached.
            InitializeComponent();
        }
    }
}
