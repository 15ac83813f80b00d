using Selnevel.IJ.Common.ViewModel.Base;
using static Selnevel.IJ.Common.ViewModel.Activity.ActivityHistory;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// InductionToTRLRouteNavigator
    /// </summary>
    public class InductionToTRLRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// Determines the next ViewModel depending on LastCommand and LastProcess.
        /// </summary>
        /// <returns>A name of ViewModel representing next View.</returns>
        public override string GetNextViewModelName()
        {
            // The result is unboxed straight to bool, so a null or non-bool ProcessResult throws
            // here. True leads to the unique-products interface choice and false to the common
            // one.
            if ((bool)LastProcessAsClone.ProcessResult)
            {
                return "SelectIFForUniqueProductsViewModel";
            }
            return "SelectIFForCommonProductsViewModel";
        }
    }
}
