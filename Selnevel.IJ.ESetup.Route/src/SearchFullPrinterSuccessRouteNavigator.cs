/*
 * Routes from the full printer search success screen by last command: continuing goes to the
 * printer info download, choosing another printer to common interface selection, and the popup and
 * connect commands to the two post-induction download screens; other commands give null.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// SearchFullPrinterSuccess画面遷移のルートナビゲーション管理クラス
    /// </summary>
    public class SearchFullPrinterSuccessRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 実際に次に遷移する次の画面名称を返す。
        /// </summary>
        /// <returns></returns>
        public override string GetNextViewModelName()
        {
            // A missing command yields null and the default branch.
            string lastCommand = ActivityHistory.LastCommandAsClone?.CommandName;
            switch (lastCommand)
            {
                case "InnerGotoNextCommand":
                    return "PrinterInfoDLViewModel";
                case "OtherPrinterCommand":
                    return "SelectIFForCommonProductsViewModel";
                case "OtherConnectIFInPopupCommand":
                    return "PrinterInfoDLAfterCLSInductionNoContinueViewModel";
                case "ConnectCommand":
                    return "PrinterInfoDLAfterCLSInductionViewModel";
                default:
                    return null;
            }
        }
    }
}
