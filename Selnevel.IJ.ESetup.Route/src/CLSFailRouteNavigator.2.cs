using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// CLSFailRouteNavigator
    /// </summary>
    public class CLSFailRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// Determines the next ViewModel depending on LastCommand and LastProcess.
        /// </summary>
        /// <returns>A name of ViewModel representing next View.</returns>
        public override string GetNextViewModelName()
        {
            // Always goes to the manual web screen, the same place CLSDisconnect leads.
            return "WebTRLManualViewModel";
        }
    }
}
