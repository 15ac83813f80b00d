using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.Common.ViewModel.Base
{
    /// <summary>
    /// What the main window sees of a screen's view model.
    /// </summary>
    public interface IViewModelBase : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Whether a popup is shown over the screen; the window sets it when it shows one.
        /// </summary>
        bool IsPopupShow { get; set; }

        /// <summary>
        /// How the exit button behaves on this screen.
        /// </summary>
        ExitButtonState ExitButtonState { get; }

        /// <summary>
        /// What going back does at this screen.
        /// </summary>
        SkipBackState SkipBackState { get; }

        /// <summary>
        /// Called once the screen is shown: runs the screen's startup process.
        /// </summary>
        /// <returns>The task that ends when the startup process ended.</returns>
        Task OnNavigatedAsync();
    }
}
