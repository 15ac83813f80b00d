using System.Runtime.CompilerServices;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.ViewInterfaces;

namespace Selnevel.IJ.Common.ViewModel.Base
{
    /// <summary>
    /// Base of the view model of a wizard screen, in the application's message box and popup types.
    /// </summary>
    /// <typeparam name="TMessageBoxReturnType">The button the user answered a message box with.</typeparam>
    /// <typeparam name="TMessageBoxType">Which message box to show.</typeparam>
    /// <typeparam name="TPopupType">Which popup to show.</typeparam>
    public abstract class ViewModelBase<TMessageBoxReturnType, TMessageBoxType, TPopupType> : CommonViewModel
    {
        /// <summary>
        /// Creates the screen's view model.
        /// </summary>
        /// <param name="objectArgs">The app use cases of the screen.</param>
        /// <param name="skipOnBack">What going back does at this screen.</param>
        /// <param name="exitButtonState">How the exit button behaves on this screen.</param>
        /// <param name="caller">Source file of the screen's class.</param>
        protected ViewModelBase(object[] objectArgs, SkipBackState skipOnBack, ExitButtonState exitButtonState, [CallerFilePath] string caller = null)
            : base(objectArgs, skipOnBack, exitButtonState, caller)
        {
        }

        /// <summary>
        /// Shows a message box through the window and waits for the answer.
        /// </summary>
        /// <param name="messageBoxType">Which message box.</param>
        /// <param name="message">Extra message text, or null.</param>
        /// <returns>The answer; the default value without a window.</returns>
        protected TMessageBoxReturnType ShowMessageBox(TMessageBoxType messageBoxType, string message = null)
        {
            var popupHandler = WindowHandler as IPopupHandler<TMessageBoxReturnType, TMessageBoxType, TPopupType>;
            return popupHandler == null ? default(TMessageBoxReturnType) : popupHandler.ShowMessageBox(messageBoxType, message);
        }

        /// <summary>
        /// Shows a popup over the screen through the window.
        /// </summary>
        /// <param name="popupType">Which popup.</param>
        protected void ShowPopupDialog(TPopupType popupType)
        {
            (WindowHandler as IPopupHandler<TMessageBoxReturnType, TMessageBoxType, TPopupType>)?.ShowPopupDialog(popupType);
        }
    }
}
