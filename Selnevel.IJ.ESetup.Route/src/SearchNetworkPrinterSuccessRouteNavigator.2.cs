using Selnevel.IJ.Common.ViewModel.Base;
using static Selnevel.IJ.Common.ViewModel.Activity.ActivityHistory;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// SearchNetworkPrinterSuccessRouteNavigator
    /// </summary>
    public class SearchNetworkPrinterSuccessRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// Determines the next ViewModel depending on LastCommand and LastProcess.
        /// </summary>
        /// <returns>A name of ViewModel representing next View.</returns>
        public override string GetNextViewModelName()
        {
            // A null or unlisted command returns null. Only these two commands move the wizard
            // forward from this screen.
            switch (LastCommandAsClone?.CommandName)
            {
                case "InnerGotoNextCommand":
                    return "ConnectionCheckForNWPrinterViewModel";
                case "OtherPrinterCommand":
                    return "InductionToTRLViewModel";
                default:
                    return null;
            }
        }
    }
}
