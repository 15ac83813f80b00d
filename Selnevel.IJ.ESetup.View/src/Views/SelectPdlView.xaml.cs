using Selnevel.IJ.Common.View.Views;
using System.Windows;
using System.Windows.Controls;

namespace Selnevel.IJ.ESetup.View.Views
{
    /// <summary>
    /// Interaction logic for SelectPdlView.xaml
    /// </summary>
    public partial class SelectPdlView : DirectionFocusUserControl
    {
        /// <summary>
        /// Constructor of SelectPdlView.
        /// </summary>
        public SelectPdlView()
        {
            // Only the XAML is loaded here; focus movement comes from the base class.
            InitializeComponent();
        }
    }

}
