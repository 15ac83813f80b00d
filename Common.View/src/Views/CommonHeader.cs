using System.Windows;
using System.Windows.Controls;

namespace Selnevel.IJ.Common.View.Views
{
    /// <summary>
    /// Header of a page: shows the title of the window that holds the page.
    /// </summary>
    public class CommonHeader : TextBlock
    {
        /// <summary>
        /// Creates the header; its text is taken from the window once the page is shown.
        /// </summary>
        public CommonHeader()
        {
            this.FontWeight = FontWeights.Bold;
            this.Loaded += (sender, e) => this.Text = Window.GetWindow(this)?.Title;
        }
    }
}
