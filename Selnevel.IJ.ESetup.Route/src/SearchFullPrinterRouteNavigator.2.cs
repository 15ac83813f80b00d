/*
 * Decides the step after a full printer search. Connect and interface commands return at once,
 * while automatic navigation inspects the StartupProcess result array for a Success or Exception
 * marker together with a true flag.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Properties;
using System.Linq;
using static Selnevel.IJ.Common.ViewModel.Activity.ActivityHistory;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// SearchFullPrinterRouteNavigator
    /// </summary>
    public class SearchFullPrinterRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// Determines the next ViewModel depending on LastCommand and LastProcess.
        /// </summary>
        /// <returns>A name of ViewModel representing next View.</returns>
        public override string GetNextViewModelName()
        {
            var command = LastCommandAsClone;
            // This lookup runs before the switch, so every command needs a StartupProcess entry in
            // the list. First throws when no entry matches.
            var process = LastProcessListAsClone.First(vp => vp.ProcessName == "StartupProcess");
            switch (command.CommandName)
            {
                case "ConnectCommand":
                    return "PrinterInfoDLAfterCLSInductionViewModel";
                case "OtherConnectIFCommand":
                    return "PrinterInfoDLAfterCLSInductionNoContinueViewModel";
                case "AutoNavigateCommand":
                    // Only this case breaks out of the switch to reach the result checks below.
                    break;
                case "InnerCommandForSelectNo":
                    return "SelectIFForCommonProductsViewModel";
                default:
                    return null;
            }

            object[] result = process.ProcessResult as object[];
            // Contains compares boxed values with Equals. For example, {Success, true} and
            // {Exception, true} reach the success view, while {Success, false} falls through to
            // interface selection.
            if (result.Contains(ViewProcessResult.Success) || result.Contains(ViewProcessResult.Exception))
            {
                if (result.Contains(true))
                {
                    return "SearchFullPrinterSuccessViewModel";
                }
            }
            return "SelectIFForCommonProductsViewModel";
        }
    }
}
