using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// Wired Printer Search Failed View
    /// </summary>
    public class SearchWiredPrinterFailViewModel : InductionToTRLViewModelBase
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="objectArgs">object args</param>
        public SearchWiredPrinterFailViewModel(object[] objectArgs) : base(objectArgs)
        {
        }
    }
}
