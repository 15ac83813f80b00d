using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    ///  Found one Printer
    /// </summary>
    public class SearchWiredPrinterSuccessViewModel : SearchNetworkPrinterSuccessViewModelBase
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="objectArgs">object args</param>
        public SearchWiredPrinterSuccessViewModel(object[] objectArgs) : base(objectArgs)
        {
        }
    }
}
