using Selnevel.IJ.Common.View.Views;

namespace Selnevel.IJ.ESetup.View.Views
{
    /// <summary>
    /// Interaction logic for SelectIFForCommonProductsView.xaml
    /// </summary>
    public partial class SelectIFForCommonProductsView : DirectionFocusUserControl
    {
        /// <summary>
        /// Constructor of SelectIFForCommonProductsView.
        /// </summary>
        public SelectIFForCommonProductsView()
        {
            // Only the XAML is loaded here; focus movement comes from the base class.
            InitializeComponent();
        }
    }
}
