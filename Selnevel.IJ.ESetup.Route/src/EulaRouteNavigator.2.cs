using Selnevel.IJ.Common.ViewModel.Base;
using static Selnevel.IJ.Common.ViewModel.Activity.ActivityHistory;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// EulaRouteNavigator
    /// </summary>
    public class EulaRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// Determines the next ViewModel depending on LastCommand and LastProcess.
        /// </summary>
        /// <returns>A name of ViewModel representing next View.</returns>
        public override string GetNextViewModelName()
        {
            // Only agreeing to the licence moves forward. Any other command, or none at all,
            // returns null.
            if (LastCommandAsClone?.CommandName == "AgreeEULACommand")
            {
                return "CheckLocationServiceViewModel";
            }
            return null;
        }
    }
}
