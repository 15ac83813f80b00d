using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// Network Printer Connection Check Success View
    /// </summary>
    public class ConnectionCheckForNWPrinterSuccessViewModel : ConnectionSuccessViewModelBase
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="objectArgs">object args</param>
        public ConnectionCheckForNWPrinterSuccessViewModel(object[] objectArgs) : base(objectArgs)
        {
        }
    }
}
