using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Selnevel.IJ.Common.View.Views
{
    /// <summary>
    /// A selection page or control whose choices are stacked vertically: the up and down arrow
    /// keys move the focus to the choice above or below.
    /// </summary>
    public class DirectionFocusUserControl : UserControl
    {
        /// <summary>
        /// Moves the focus up or down on the arrow keys; other keys are left alone.
        /// Wired as a PreviewKeyDown handler.
        /// </summary>
        /// <param name="sender">The element the key went to.</param>
        /// <param name="e">The key.</param>
        public void DirectionFocusVertical(object sender, KeyEventArgs e)
        {
            FocusNavigationDirection direction;
            if (e.Key == Key.Up)
            {
                direction = FocusNavigationDirection.Up;
            }
            else if (e.Key == Key.Down)
            {
                direction = FocusNavigationDirection.Down;
            }
            else
            {
                return;
            }

            // Moved from the focused element, which may sit inside the sender (a row of a grid).
            var focused = Keyboard.FocusedElement as UIElement ?? sender as UIElement;
            if (focused != null && focused.MoveFocus(new TraversalRequest(direction)))
            {
                e.Handled = true;
            }
        }
    }
}
