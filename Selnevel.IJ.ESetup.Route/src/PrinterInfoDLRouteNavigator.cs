/*
 * Routes from the printer info download screen by last command: wireless and wired both lead to
 * the network connection check, USB to the USB connection check, and another interface to
 * interface selection for unique products; an automatic advance reads the last process result as a
 * flag.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// PrinterInfoDL画面遷移のルートナビゲーション管理クラス
    /// </summary>
    public class PrinterInfoDLRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 実際に次に遷移する次の画面名称を返す。
        /// </summary>
        /// <returns></returns>
        public override string GetNextViewModelName()
        {
            // The command is read without a null check, so one must be recorded before this runs.
            string lastCommand = ActivityHistory.LastCommandAsClone.CommandName;
            switch (lastCommand)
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
                    object result = ActivityHistory.LastProcessAsClone?.ProcessResult;
                    // The result must be a boxed bool here: true goes to USB device detection and
                    // false to interface selection for unique products.
                    if ((bool)result)
                    {
                        return "DetectUSBDeviceViewModel";
                    }
                    return "SelectIFForUniqueProductsViewModel";
                default:
                    return null;
            }
        }
    }
}
