/*
 * From the cloud failure screen, choosing another interface returns to interface selection for
 * unique products and choosing Wi-Fi leads to the manual WebTRL screen; other commands give null.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// CLSFail画面遷移のルートナビゲーション管理クラス
    /// </summary>
    public class CLSFailRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 実際に次に遷移する次の画面名称を返す。
        /// </summary>
        /// <returns></returns>
        public override string GetNextViewModelName()
        {
            // A missing command gives a null name, handled by the default branch.
            string lastCommand = ActivityHistory.LastCommandAsClone?.CommandName;
            switch (lastCommand)
            {
                case "OtherConnectIFCommand":
                    return "SelectIFForUniqueProductsViewModel";
                case "WifiConnectCommand":
                    return "WebTRLManualViewModel";
                default:
                    return null;
            }
        }
    }
}
