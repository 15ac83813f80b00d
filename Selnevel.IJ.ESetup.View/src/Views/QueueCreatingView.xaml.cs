using System.Windows.Controls;

namespace Selnevel.IJ.ESetup.View.Views
{
    /// <summary>
    /// Interaction logic for QueueCreatingView.xaml
    /// </summary>
    public partial class QueueCreatingView : UserControl
    {
        /// <summary>
        /// Constructor of QueueCreatingView.
        /// </summary>
        public QueueCreatingView()
        {
            // This progress page is defined entirely in XAML; nothing is wired up here.
            InitializeComponent();
        }
    }
}
