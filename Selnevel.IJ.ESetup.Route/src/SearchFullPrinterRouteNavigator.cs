/*
 * Routes from the full printer search screen: the connect and popup commands go to the two
 * post-induction download screens, selecting no goes to common interface selection, and an
 * automatic advance reads the StartupProcess entry, whose result is an array holding a
 * ViewProcessResult and a find flag.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using System.Linq;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// SearchFullPrinter画面遷移のルートナビゲーション管理クラス
    /// </summary>
    public class SearchFullPrinterRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 実際に次に遷移する次の画面名称を返す。
        /// </summary>
        /// <returns></returns>
        public override string GetNextViewModelName()
        {
            ViewCommand lastCommandView = ActivityHistory.LastCommandAsClone;
            // Looked up before the switch, so a StartupProcess entry must be in the list even for
            // commands that never use it.
            ViewProcess startupProcessView = ActivityHistory.LastProcessListAsClone.First(vp => vp.ProcessName == "StartupProcess");
            switch (lastCommandView.CommandName)
            {
                case "ConnectCommand":
                    return "PrinterInfoDLAfterCLSInductionViewModel";
                case "OtherConnectIFInPopupCommand":
                    return "PrinterInfoDLAfterCLSInductionNoContinueViewModel";
                case "AutoNavigateCommand":
                    var viewProcessResultAndFindResult = startupProcessView.ProcessResult as object[];
                    var viewProcessResult = viewProcessResultAndFindResult.ElementAtOrDefault(0);
                    var findResult = viewProcessResultAndFindResult.ElementAtOrDefault(1);
                    // IsUluruLaunch takes priority over the search outcome and always leads to the
                    // printer info download.
                    if (ViewModelSettings.IsUluruLaunch)
                    {
                        return "PrinterInfoDLViewModel";
                    }

                    // Both parts must hold: [Success, true] goes to the success screen, while
                    // [Success, false] or [Failure, true] goes to common interface selection;
                    // object.Equals compares the flag without unboxing it.
                    if (viewProcessResult.Equals(ViewProcessResult.Success)
                        && object.Equals(findResult, true))
                    {
                        return "SearchFullPrinterSuccessViewModel";
                    }
                    return "SelectIFForCommonProductsViewModel";
                case "InnerCommandForSelectNo":
                    return "SelectIFForCommonProductsViewModel";
                default:
                    return null;
            }
        }
    }
}
