/*
 * Routes after a wired printer search. On automatic navigation it reads two named processes and
 * treats the search as successful either on a Success startup result or on an Exception startup
 * result backed by a true pre-navigation flag.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Properties;
using System;
using System.Linq;
using static Selnevel.IJ.Common.ViewModel.Activity.ActivityHistory;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// SearchWiredPrinterRouteNavigator
    /// </summary>
    public class SearchWiredPrinterRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// Determines the next ViewModel depending on LastCommand and LastProcess.
        /// </summary>
        /// <returns>A name of ViewModel representing next View.</returns>
        public override string GetNextViewModelName()
        {
            var command = LastCommandAsClone;
            // FirstOrDefault returns null for a missing process. The null-conditional type
            // patterns below then do not match, which leads to the fail view.
            var startupProc = LastProcessListAsClone.FirstOrDefault(vp => vp.ProcessName == "StartupProcess");
            var preProc = LastProcessListAsClone.FirstOrDefault(vp => vp.ProcessName == "PreAutoNavigateProcess");

            if (command.CommandName == "AutoNavigateCommand")
            {
                if (startupProc?.ProcessResult is ViewProcessResult result1 && result1 == ViewProcessResult.Success)
                {
                    return "SearchWiredPrinterSuccessViewModel";
                }
                // For example, a startup Exception with PreAutoNavigateProcess true gives success.
                // An Exception with false, with a non-bool value or with no entry gives failure.
                if (startupProc?.ProcessResult is ViewProcessResult result2 && result2 == ViewProcessResult.Exception && (preProc?.ProcessResult is bool boolResult1 && boolResult1))
                {
                    return "SearchWiredPrinterSuccessViewModel";
                }

                return "SearchWiredPrinterFailViewModel";
            }

            return null;
        }
    }
}
