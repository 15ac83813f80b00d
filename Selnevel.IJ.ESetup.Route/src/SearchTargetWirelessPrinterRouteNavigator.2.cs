/*
 * Routes only automatic navigation after a targeted wireless printer search. A result equal to
 * Success leads to the success view, any other value to the wireless fail view, and every other
 * command to null.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Properties;
using static Selnevel.IJ.Common.ViewModel.Activity.ActivityHistory;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// SearchTargetWirelessPrinterRouteNavigator
    /// </summary>
    public class SearchTargetWirelessPrinterRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// Determines the next ViewModel depending on LastCommand and LastProcess.
        /// </summary>
        /// <returns>A name of ViewModel representing next View.</returns>
        public override string GetNextViewModelName()
        {
            var command = LastCommandAsClone;
            var result = LastProcessAsClone.ProcessResult;
            if (command.CommandName == "AutoNavigateCommand")
            {
                // Equals matches only a boxed ViewProcessResult.Success. A result of another type
                // counts as a failure.
                if (result.Equals(ViewProcessResult.Success))
                {
                    return "SearchTargetWirelessPrinterSuccessViewModel";
                }
                else
                {
                    return "SearchWirelessPrinterFailViewModel";
                }
            }
            return null;
        }
    }
}
