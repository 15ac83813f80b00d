using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.ViewInterfaces;

namespace Selnevel.IJ.Common.ViewModel.FactoryInterfaces
{
    /// <summary>
    /// What the main window sees of the view-model factory.
    /// </summary>
    public interface IViewModelFactory
    {
        /// <summary>
        /// The window the view models navigate, close and show popups through; the window sets
        /// itself here before it creates the first screen.
        /// </summary>
        IWindowHandler WindowHandler { get; set; }

        /// <summary>
        /// Class name of the first screen's view model.
        /// </summary>
        string TopViewModelName { get; }

        /// <summary>
        /// Creates the view model of a screen with its use cases and route navigator.
        /// </summary>
        /// <param name="viewModelName">Class name of the view model.</param>
        /// <returns>The view model.</returns>
        IViewModelBase CreateInstance(string viewModelName);
    }
}
