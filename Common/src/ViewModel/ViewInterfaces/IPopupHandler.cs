namespace Selnevel.IJ.Common.ViewModel.ViewInterfaces
{
    /// <summary>
    /// What the main window offers the view models for message boxes and popups, in the
    /// application's own message box and popup types.
    /// </summary>
    /// <typeparam name="TMessageBoxReturnType">The button the user answered with.</typeparam>
    /// <typeparam name="TMessageBoxType">Which message box to show.</typeparam>
    /// <typeparam name="TPopupType">Which popup to show.</typeparam>
    public interface IPopupHandler<TMessageBoxReturnType, TMessageBoxType, TPopupType>
    {
        /// <summary>
        /// Shows a message box and waits for the answer.
        /// </summary>
        /// <param name="messageBoxType">Which message box.</param>
        /// <param name="message">Extra message text, or null.</param>
        /// <returns>The button the user answered with.</returns>
        TMessageBoxReturnType ShowMessageBox(TMessageBoxType messageBoxType, string message);

        /// <summary>
        /// Shows a popup over the current screen.
        /// </summary>
        /// <param name="popupType">Which popup.</param>
        void ShowPopupDialog(TPopupType popupType);
    }
}
