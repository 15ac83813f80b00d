/*
 * Always routes from the network printer connection check to its success screen; neither the last
 * command nor any process result is consulted here.
 */
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// ConnectionCheckForNWPrinter画面遷移のルートナビゲーション管理クラス
    /// </summary>
    public class ConnectionCheckForNWPrinterRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 実際に次に遷移する次の画面名称を返す。
        /// </summary>
        /// <returns></returns>
        public override string GetNextViewModelName()
        {
            return "ConnectionCheckForNWPrinterSuccessViewModel";
        }
    }
}
