/*
 * Routes from the full-search success view by command name only. Going on leads to the
 * printer-info download, another printer leads to common-product interface selection, and the two
 * CLS-induction commands lead to their own download views.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using static Selnevel.IJ.Common.ViewModel.Activity.ActivityHistory;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// SearchFullPrinterSuccessRouteNavigator
    /// </summary>
    public class SearchFullPrinterSuccessRouteNavigator : RouteNavigatorBase
    {

        /// <summary>
        /// Determines the next ViewModel depending on LastCommand and LastProcess.
        /// </summary>
        /// <returns>A name of ViewModel representing next View.</returns>
        public override string GetNextViewModelName()
        {
            switch (LastCommandAsClone?.CommandName)
            {
                case "InnerGotoNextCommand":
                    return "PrinterInfoDLViewModel";
                case "OtherPrinterCommand":
                    return "SelectIFForCommonProductsViewModel";
                // This download variant then goes to interface selection, whereas the
                // ConnectCommand variant below then goes to the CLS connection view.
                case "OtherConnectIFCommand":
                    return "PrinterInfoDLAfterCLSInductionNoContinueViewModel";
                case "ConnectCommand":
                    return "PrinterInfoDLAfterCLSInductionViewModel";
                default:
                    return null;
            }
        }
    }
}
