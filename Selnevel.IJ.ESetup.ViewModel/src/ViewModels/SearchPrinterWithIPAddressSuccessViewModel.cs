using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// Successfully Searched By IP Address View
    /// </summary>
    public class SearchPrinterWithIPAddressSuccessViewModel : ConnectionSuccessViewModelBase
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="objectArgs">object args</param>
        public SearchPrinterWithIPAddressSuccessViewModel(object[] objectArgs) : base(objectArgs)
        {
        }
    }
}
