/*
 * Routes only automatic navigation after a targeted wired printer search. A result equal to
 * Success leads to the success view, any other value to the wired fail view, and every other
 * command to null.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Properties;
using static Selnevel.IJ.Common.ViewModel.Activity.ActivityHistory;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// SearchTargetWiredPrinterRouteNavigator
    /// </summary>
    public class SearchTargetWiredPrinterRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// Determines the next ViewModel depending on LastCommand and LastProcess.
        /// </summary>
        /// <returns>A name of ViewModel representing next View.</returns>
        public override string GetNextViewModelName()
        {
            var command = LastCommandAsClone;
            // The result is read before the command check, so a last process must exist even for
            // commands that return null.
            var result = LastProcessAsClone.ProcessResult;
            if (command.CommandName == "AutoNavigateCommand")
            {
                if (result.Equals(ViewProcessResult.Success))
                {
                    return "SearchTargetWiredPrinterSuccessViewModel";
                }
                else
                {
                    return "SearchWiredPrinterFailViewModel";
                }
            }
            return null;
        }
    }
}
