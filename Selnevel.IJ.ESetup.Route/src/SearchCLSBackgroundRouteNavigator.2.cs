/*
 * Chooses the step after the background CLS search from the last command's name alone. No process
 * result is consulted, and a missing command or an unmatched name returns null.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using static Selnevel.IJ.Common.ViewModel.Activity.ActivityHistory;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// SearchCLSBackgroundRouteNavigator
    /// </summary>
    public class SearchCLSBackgroundRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// Determines the next ViewModel depending on LastCommand and LastProcess.
        /// </summary>
        /// <returns>A name of ViewModel representing next View.</returns>
        public override string GetNextViewModelName()
        {
            switch (LastCommandAsClone?.CommandName)
            {
                // Setting the target goes through the printer-info download after induction,
                // whereas ConnectCommand goes straight to the CLS connection view.
                case "SetTargetAndConnectCommand":
                    return "PrinterInfoDLAfterCLSInductionViewModel";
                case "ConnectCommand":
                    return "CLSConnectionViewModel";
                case "ConnectOtherPrinterCommand":
                    return "WebTRLManualViewModel";
                case "OtherConnectIFCommand":
                    return "SelectIFForUniqueProductsViewModel";
                // Automatic navigation shares its target with ConnectOtherPrinterCommand.
                case "AutoNavigateCommand":
                    return "WebTRLManualViewModel";
                default:
                    return null;
            }
        }
    }
}
