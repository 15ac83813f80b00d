/*
 * Routes after an IP-address printer search. Automatic navigation reaches the success view only
 * when the StartupProcess result equals Success, and searching again returns to address input.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Properties;
using System.Linq;
using static Selnevel.IJ.Common.ViewModel.Activity.ActivityHistory;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// SearchPrinterWithIPAddressRouteNavigator
    /// </summary>
    public class SearchPrinterWithIPAddressRouteNavigator : RouteNavigatorBase
    {

        /// <summary>
        /// Determines the next ViewModel depending on LastCommand and LastProcess.
        /// </summary>
        /// <returns>A name of ViewModel representing next View.</returns>
        public override string GetNextViewModelName()
        {
            var command = LastCommandAsClone?.CommandName;
            // Because this lookup comes before the switch, a StartupProcess entry must exist for
            // any command, or First throws.
            var startupProc = LastProcessListAsClone.First(vp => vp.ProcessName == "StartupProcess");
            switch (command)
            {
                case "AutoNavigateCommand":
                    if (startupProc.ProcessResult.Equals(ViewProcessResult.Success))
                    {
                        return "SearchPrinterWithIPAddressSuccessViewModel";
                    }
                    // An unsuccessful automatic run breaks out of the switch and ends at the final
                    // null, so no view is named for it.
                    break;
                case "SearchAgainCommand":
                    return "InputIPAddressViewModel";
                default:
                    return null;
            }
            return null;
        }
    }
}
