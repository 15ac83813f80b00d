using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// CLSSendSettingsRouteNavigator
    /// </summary>
    public class CLSSendSettingsRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// Determines the next ViewModel depending on LastCommand and LastProcess.
        /// </summary>
        /// <returns>A name of ViewModel representing next View.</returns>
        public override string GetNextViewModelName()
        {
            // The cast throws on a null or non-ViewProcessResult result. Any value other than
            // Success goes to the failure screen.
            if ((ViewProcessResult)LastProcess.ProcessResult == ViewProcessResult.Success)
            {
                return "SearchPrinterAfterCLSViewModel";
            }
            return "CLSFailViewModel";
        }
    }
}
