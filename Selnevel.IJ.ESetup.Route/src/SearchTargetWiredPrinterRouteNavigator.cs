/*
 * Routes from the targeted wired printer search only on an automatic advance: a Success result
 * goes to the wired success screen, and any other result goes to one of two fail screens chosen by
 * IsUluruLaunch; other commands return null.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// SearchTargetWiredPrinter画面遷移のルートナビゲーション管理クラス
    /// </summary>
    public class SearchTargetWiredPrinterRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 実際に次に遷移する次の画面名称を返す。
        /// </summary>
        /// <returns></returns>
        public override string GetNextViewModelName()
        {
            ViewCommand lastCommand = ActivityHistory.LastCommandAsClone;
            // Read before the command check, so a last process must be recorded even when its
            // result goes unused.
            object lastProcessResult = ActivityHistory.LastProcessAsClone.ProcessResult;
            if (lastCommand.CommandName == "AutoNavigateCommand")
            {
                if (lastProcessResult.Equals(ViewProcessResult.Success))
                {
                    return "SearchTargetWiredPrinterSuccessViewModel";
                }
                // Reached only for a non-Success result.
                if (!ViewModelSettings.IsUluruLaunch)
                {
                    return "SearchWiredPrinterFailViewModel";
                }

                return "UluruSearchWiredPrinterFailViewModel";
            }
            return null;
        }
    }
}
