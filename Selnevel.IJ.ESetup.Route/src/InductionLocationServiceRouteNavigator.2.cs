using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Activity;
using static Selnevel.IJ.Common.ViewModel.Activity.ActivityHistory;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// InductionLocationServiceRouteNavigator
    /// </summary>
    public class InductionLocationServiceRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// Determines the next ViewModel depending on LastCommand and LastProcess.
        /// </summary>
        /// <returns>A name of ViewModel representing next View.</returns>
        public override string GetNextViewModelName()
        {
            // The location service on/off choice decides between the key check and the manual
            // screen. Any other command returns null.
            switch (LastCommandAsClone?.CommandName)
            {
                case "InnerNextLocationServiceOffCommand":
                    return "WebTRLManualWithBackButtonViewModel";
                case "InnerNextLocationServiceOnCommand":
                    return "WCKeyCheckViewModel";
                default:
                    return null;
            }
        }
    }
}
