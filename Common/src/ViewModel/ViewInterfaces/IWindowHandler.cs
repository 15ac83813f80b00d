namespace Selnevel.IJ.Common.ViewModel.ViewInterfaces
{
    /// <summary>
    /// What the main window offers the view models for navigation and closing. The window
    /// hands itself to the view-model factory; its popups and message boxes go through
    /// <see cref="IPopupHandler{TMessageBoxReturnType, TMessageBoxType, TPopupType}"/>.
    /// </summary>
    public interface IWindowHandler
    {
        /// <summary>
        /// Shows the screen of the named view model in place of the current one.
        /// </summary>
        /// <param name="nextViewModelName">Class name of the next view model.</param>
        void Navigate(string nextViewModelName);

        /// <summary>
        /// Closes the popup shown over the current screen.
        /// </summary>
        void HidePopupDialog();

        /// <summary>
        /// Starts showing that the screen is busy before a slow step, until the next screen is
        /// shown or <see cref="StopPreparingNavigate"/> is called.
        /// </summary>
        void PrepareForNavigate();

        /// <summary>
        /// Stops showing that the screen is busy, when it stays instead of moving on.
        /// </summary>
        void StopPreparingNavigate();

        /// <summary>
        /// Closes the window and so ends the wizard.
        /// </summary>
        /// <param name="isNeedReboot">Whether the PC is rebooted after the application closed.</param>
        void CloseWindow(bool isNeedReboot);
    }
}
