/*
 * Routes from the wireless printer search on automatic advance using two steps from the last
 * process list: a StartupProcess Success, or a Failure backed by a true PreAutoNavigateProcess
 * result, leads to the wireless success screen; everything else falls to a fail screen chosen by
 * IsUluruLaunch, and other commands return null.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using System.Linq;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// SearchWirelessPrinter画面遷移のルートナビゲーション管理クラス
    /// </summary>
    public class SearchWirelessPrinterRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 実際に次に遷移する次の画面名称を返す。
        /// </summary>
        /// <returns></returns>
        public override string GetNextViewModelName()
        {
            ViewCommand lastCommand = ActivityHistory.LastCommandAsClone;
            // FirstOrDefault leaves either step null when absent, and the null-conditional reads
            // below then yield null, which fails every type test.
            ViewProcess startupProcess = ActivityHistory.LastProcessListAsClone.FirstOrDefault(vp => vp.ProcessName == "StartupProcess");
            ViewProcess preAutoNavigateProcess = ActivityHistory.LastProcessListAsClone.FirstOrDefault(vp => vp.ProcessName == "PreAutoNavigateProcess");
            if (lastCommand.CommandName == "AutoNavigateCommand")
            {
                var lastProcessResult = startupProcess?.ProcessResult;
                // The is test guards each cast, so a result of another type skips both branches
                // and goes to the fail screens.
                if (lastProcessResult is ViewProcessResult && (ViewProcessResult)lastProcessResult == ViewProcessResult.Success)
                {
                    return "SearchWirelessPrinterSuccessViewModel";
                }
                else if (lastProcessResult is ViewProcessResult && (ViewProcessResult)lastProcessResult == ViewProcessResult.Failure)
                {
                    // Example: startup Failure with a PreAutoNavigateProcess result of true still
                    // counts as found; false, a non-bool value or a missing entry falls through to
                    // the fail screens.
                    lastProcessResult = preAutoNavigateProcess?.ProcessResult;
                    if (lastProcessResult is bool && (bool)lastProcessResult)
                    {
                        return "SearchWirelessPrinterSuccessViewModel";
                    }
                }
                if (!ViewModelSettings.IsUluruLaunch)
                {
                    return "SearchWirelessPrinterFailViewModel";
                }

                return "UluruSearchWirelessPrinterFailViewModel";
            }
            return null;
        }
    }
}
