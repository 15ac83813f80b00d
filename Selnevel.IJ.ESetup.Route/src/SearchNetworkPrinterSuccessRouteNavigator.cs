/*
 * Routes from the network printer search success screen by last command: going on leads to the
 * network connection check, choosing another printer leads back to the induction screen, and
 * anything else gives null.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// SearchNetworkPrinterSuccess画面遷移のルートナビゲーション管理クラス
    /// </summary>
    public class SearchNetworkPrinterSuccessRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 実際に次に遷移する次の画面名称を返す。
        /// </summary>
        /// <returns></returns>
        public override string GetNextViewModelName()
        {
            // A missing history entry yields a null name and so the default branch.
            string lastCommand = ActivityHistory.LastCommandAsClone?.CommandName;
            switch (lastCommand)
            {
                case "InnerGotoNextCommand":
                    return "ConnectionCheckForNWPrinterViewModel";
                case "OtherPrinterCommand":
                    return "InductionToTRLViewModel";
                default:
                    return null;
            }
        }
    }
}
