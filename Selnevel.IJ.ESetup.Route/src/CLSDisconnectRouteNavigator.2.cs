using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// CLSDisconnectRouteNavigator
    /// </summary>
    public class CLSDisconnectRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// Determines the next ViewModel depending on LastCommand and LastProcess.
        /// </summary>
        /// <returns>A name of ViewModel representing next View.</returns>
        public override string GetNextViewModelName()
        {
            // Always goes to the manual web screen.
            return "WebTRLManualViewModel";
        }
    }
}
