using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// PrinterInfoDLAfterCLSInductionNoContinueRouteNavigator
    /// </summary>
    public class PrinterInfoDLAfterCLSInductionNoContinueRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// Determines the next ViewModel depending on LastCommand and LastProcess.
        /// </summary>
        /// <returns>A name of ViewModel representing next View.</returns>
        public override string GetNextViewModelName()
        {
            // Always moves on to the unique-products interface choice.
            return "SelectIFForUniqueProductsViewModel";
        }
    }
}
