using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Selnevel.IJ.Common.View.Views;

namespace Selnevel.IJ.ESetup.View.Views
{
    /// <summary>
    /// Interaction logic for SearchPrinterSuccessView.xaml
    /// </summary>
    public partial class SearchPrinterSuccessView : DirectionFocusUserControl
    {
        /// <summary>
        /// Constructor of SearchPrinterSuccessView.
        /// </summary>
        public SearchPrinterSuccessView()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(this.SearchPrinterSuccessView_Loaded);
        }

        /// <summary>
        /// The Event of SearchPrinterSuccessView is Loaded.
        /// </summary>
        /// <param name="sender">object source.</param>
        /// <param name="e">RoutedEventArgs arguments.</param>
        private void SearchPrinterSuccessView_Loaded(object sender, RoutedEventArgs e)
        {
            // The height is set here on Loaded, before the row width is compared below.
            this.dataGrid.Height = 248.5;
            // The first focusable element in the grid receives keyboard focus when the page opens.
            this.dataGrid.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
            // If the first row is narrower than the grid, the last column is switched to star
            // sizing so it fills the remaining width.
            if (((DataGridRow)this.dataGrid.ItemContainerGenerator.ContainerFromIndex(0)).ActualWidth < this.dataGrid.ActualWidth)
            {
                this.lastColumn.Width = new DataGridLength(1, DataGridLengthUnitType.Star);
            }
        }

        /// <summary>
        /// The event of DataGrid PreviewKeyDown.
        /// </summary>
        /// <param name="sender">object sender.</param>
        /// <param name="e">KeyEventHandler e.</param>
        private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Every key is swallowed except the navigation keys and Alt. Those are passed on to
            // the shared vertical focus movement.
            e.Handled = true;
            if (e.Key == Key.Tab || e.Key == Key.Up || e.Key == Key.Down || e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Return
                || e.SystemKey == Key.RightAlt || e.SystemKey == Key.LeftAlt)
            {
                e.Handled = false;
                DirectionFocusVertical(sender, e);
            }
        }

        /// <summary>
        /// The event of DataGrid GotFocus.
        /// </summary>
        /// <param name="sender">object sender.</param>
        /// <param name="e">RoutedEventArgs e.</param>
        private void DataGrid_GotFocus(object sender, RoutedEventArgs e)
        {
            // Selection follows keyboard focus, so a row that receives focus also becomes the
            // selected printer.
            if (e.OriginalSource is DataGridRow dataGridRow)
            {
                dataGridRow.IsSelected = true;
            }
        }

        /// <summary>
        /// The event of DataGrid SelectionChanged.
        /// </summary>
        /// <param name="sender">object sender.</param>
        /// <param name="e">SelectionChangedEventArgs e.</param>
        private void DataGrid_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The inverse direction: a selection change moves focus into the selected row. When
            // SelectedIndex is -1 no container exists, and the null check skips the move.
            var dataGridRow = this.dataGrid.ItemContainerGenerator.ContainerFromIndex(this.dataGrid.SelectedIndex) as DataGridRow;
            if (dataGridRow?.IsFocused == false)
            {
                dataGridRow.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
            }
        }
    }
}
