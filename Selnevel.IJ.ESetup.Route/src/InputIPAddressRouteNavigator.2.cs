using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// InputIPAddressRouteNavigator
    /// </summary>
    public class InputIPAddressRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// Determines the next ViewModel depending on LastCommand and LastProcess.
        /// </summary>
        /// <returns>A name of ViewModel representing next View.</returns>
        public override string GetNextViewModelName()
        {
            // Always moves on to the search by IP address.
            return "SearchPrinterWithIPAddressViewModel";
        }
    }
}
