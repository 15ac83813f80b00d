using System.Windows;

namespace Selnevel.IJ.Common.View.MessageBox
{
    /// <summary>
    /// What a message box shows: text, caption, buttons and icon.
    /// </summary>
    public interface IMessageBoxInfo
    {
        /// <summary>
        /// Text of the message box.
        /// </summary>
        string Message { get; }

        /// <summary>
        /// Caption of the message box.
        /// </summary>
        string Caption { get; }

        /// <summary>
        /// Buttons of the message box.
        /// </summary>
        MessageBoxButton Button { get; }

        /// <summary>
        /// Icon of the message box.
        /// </summary>
        MessageBoxImage Image { get; }

        /// <summary>
        /// Reads the text and caption again in the current UI language.
        /// </summary>
        /// <returns>This definition.</returns>
        IMessageBoxInfo Update();
    }
}
