/*
 * Maps the printer-info download view's command to a next step for the chosen interface. Wireless
 * and wired both lead to the network-printer check, and automatic navigation branches on a boolean
 * process result.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Activity;
using static Selnevel.IJ.Common.ViewModel.Activity.ActivityHistory;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// PrinterInfoDLRouteNavigator
    /// </summary>
    public class PrinterInfoDLRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// Determines the next ViewModel depending on LastCommand and LastProcess.
        /// </summary>
        /// <returns>A name of ViewModel representing next View.</returns>
        public override string GetNextViewModelName()
        {
            switch (LastCommandAsClone.CommandName)
            {
                case "ConnectByWirelessCommand":
                    return "ConnectionCheckForNWPrinterViewModel";
                case "ConnectByUSBCommand":
                    return "ConnectionCheckForUSBPrinterViewModel";
                case "ConnectByWiredCommand":
                    return "ConnectionCheckForNWPrinterViewModel";
                case "OtherConnectIFCommand":
                    return "SelectIFForUniqueProductsViewModel";
                case "AutoNavigateCommand":
                    // The result is unboxed to bool, so the process must have stored a bool. True
                    // goes to USB device detection and false back to interface selection.
                    if ((bool)LastProcessAsClone?.ProcessResult)
                    {
                        return "DetectUSBDeviceViewModel";
                    }
                    return "SelectIFForUniqueProductsViewModel";
                default:
                    // Any unmatched command name, including a null name, yields null.
                    return null;
            }
        }
    }
}
