/*
 * Routes from the screen that asks for the wireless adapter to be enabled to the full printer
 * search, the screen the power supply check leads to when the adapter is not disabled; the screen
 * has no command of its own, so no command or process result from the history is consulted.
 */
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// WirelessNicEnable画面遷移のルートナビゲーション管理クラス
    /// </summary>
    public class WirelessNicEnableRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 実際に次に遷移する次の画面名称を返す。
        /// </summary>
        /// <returns></returns>
        public override string GetNextViewModelName()
        {
            return "SearchFullPrinterViewModel";
        }
    }
}
