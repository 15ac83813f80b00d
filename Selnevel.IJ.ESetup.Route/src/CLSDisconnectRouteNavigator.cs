/*
 * Always routes from the cloud disconnect screen to the manual WebTRL screen, with no dependence
 * on the command history or process results.
 */
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// CLSDisconnect画面遷移のルートナビゲーション管理クラス
    /// </summary>
    public class CLSDisconnectRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 実際に次に遷移する次の画面名称を返す。
        /// </summary>
        /// <returns></returns>
        public override string GetNextViewModelName()
        {
            return "WebTRLManualViewModel";
        }
    }
}
