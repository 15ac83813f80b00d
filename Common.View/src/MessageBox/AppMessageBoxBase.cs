using System.Windows;
using Selnevel.IJ.Common.View.Properties;

namespace Selnevel.IJ.Common.View.MessageBox
{
    /// <summary>
    /// Shows the application's message boxes: the application names each box by its own type
    /// and gets the answer in its own return type.
    /// </summary>
    /// <typeparam name="TMessageBoxReturnType">The application's answer type.</typeparam>
    /// <typeparam name="TMessageBoxType">The application's message box type.</typeparam>
    public abstract class AppMessageBoxBase<TMessageBoxReturnType, TMessageBoxType>
    {
        private readonly string exeLangID;

        /// <summary>
        /// Creates the message box for a UI language.
        /// </summary>
        /// <param name="exeLangID">LCID of the UI language, which decides the reading order.</param>
        protected AppMessageBoxBase(string exeLangID)
        {
            this.exeLangID = exeLangID;
        }

        /// <summary>
        /// Shows the message box of the given type and waits for the answer.
        /// </summary>
        /// <param name="messageBoxType">Which message box.</param>
        /// <param name="subMessage">Text added below the message, or null.</param>
        /// <param name="owner">The owner window, or null.</param>
        /// <returns>The answer in the application's type.</returns>
        protected TMessageBoxReturnType ShowBase(TMessageBoxType messageBoxType, string subMessage, Window owner)
        {
            var info = this.CreateMessgeBoxInfo(messageBoxType);
            string message = string.IsNullOrEmpty(subMessage) ? info.Message : info.Message + "\n" + subMessage;

            // Right-to-left languages are shown right aligned and read from the right.
            var options = CommonViewConstants.RTLLangIDList.Contains(this.exeLangID)
                ? MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign
                : MessageBoxOptions.None;

            var result = owner == null
                ? System.Windows.MessageBox.Show(message, info.Caption, info.Button, info.Image, MessageBoxResult.None, options)
                : System.Windows.MessageBox.Show(owner, message, info.Caption, info.Button, info.Image, MessageBoxResult.None, options);
            return this.ConvertMessageBoxReturn(result);
        }

        /// <summary>
        /// Gives the definition of a message box type, read in the current language.
        /// </summary>
        /// <param name="messageBoxType">Which message box.</param>
        /// <returns>Its definition.</returns>
        protected abstract IMessageBoxInfo CreateMessgeBoxInfo(TMessageBoxType messageBoxType);

        /// <summary>
        /// Converts the pressed button to the application's answer type.
        /// </summary>
        /// <param name="messageBoxResult">The pressed button.</param>
        /// <returns>The answer.</returns>
        protected abstract TMessageBoxReturnType ConvertMessageBoxReturn(MessageBoxResult messageBoxResult);
    }
}
