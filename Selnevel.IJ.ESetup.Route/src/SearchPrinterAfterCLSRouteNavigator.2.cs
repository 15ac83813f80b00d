using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// SearchPrinterAfterCLSRouteNavigator
    /// </summary>
    public class SearchPrinterAfterCLSRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// Determines the next ViewModel depending on LastCommand and LastProcess.
        /// </summary>
        /// <returns>A name of ViewModel representing next View.</returns>
        public override string GetNextViewModelName()
        {
            // The cast throws on a null or non-enum result. Anything other than Success goes to
            // the failure screen.
            if ((ViewProcessResult)LastProcess.ProcessResult == ViewProcessResult.Success)
            {
                return "CLSConnectionSuccessViewModel";
            }
            return "CLSFailViewModel";
        }
    }
}
