/*
 * Maps the command last issued on the background cloud search screen to the next screen name; any
 * command not listed, or no recorded command at all, yields null.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// SearchCLSBackground画面遷移のルートナビゲーション管理クラス
    /// </summary>
    public class SearchCLSBackgroundRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 実際に次に遷移する次の画面名称を返す。
        /// </summary>
        /// <returns></returns>
        public override string GetNextViewModelName()
        {
            // The null-conditional turns a missing command into a null name, which the switch
            // sends to the default branch.
            string lastCommand = ActivityHistory.LastCommandAsClone?.CommandName;
            switch (lastCommand)
            {
                case "SetTargetAndConnectCommand":
                    return "PrinterInfoDLAfterCLSInductionViewModel";
                case "ConnectCommand":
                    return "CLSConnectionViewModel";
                case "ConnectOtherPrinterCommand":
                    return "WebTRLManualViewModel";
                case "OtherConnectIFInPopupCommand":
                    return "SelectIFForUniqueProductsViewModel";
                // An automatic advance goes to the same manual screen as
                // ConnectOtherPrinterCommand.
                case "AutoNavigateCommand":
                    return "WebTRLManualViewModel";
                default:
                    return null;
            }
        }
    }
}
