using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// ConnectionSuccessRouteNavigator
    /// </summary>
    public class ConnectionSuccessRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// Determines the next ViewModel depending on LastCommand and LastProcess.
        /// </summary>
        /// <returns>A name of ViewModel representing next View.</returns>
        public override string GetNextViewModelName()
        {
            // Always moves on to the unique products download, whatever command or process result
            // came last.
            return "UniqueProductsDLViewModel";
        }
    }
}
