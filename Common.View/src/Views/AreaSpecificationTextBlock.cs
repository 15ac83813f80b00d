using System.Windows;
using System.Windows.Controls;

namespace Selnevel.IJ.Common.View.Views
{
    /// <summary>
    /// A text block that keeps its text within the area it is given: long text wraps onto the
    /// next lines instead of running past the area.
    /// </summary>
    public class AreaSpecificationTextBlock : TextBlock
    {
        /// <summary>
        /// Creates the text block with wrapping on.
        /// </summary>
        public AreaSpecificationTextBlock()
        {
            this.TextWrapping = TextWrapping.Wrap;
        }
    }
}
