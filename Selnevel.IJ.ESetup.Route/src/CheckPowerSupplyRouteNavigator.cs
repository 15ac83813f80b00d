/*
 * After the power supply check, sends the user to enable the wireless adapter when the last
 * process reported it disabled, otherwise straight on to the full printer search.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// CheckPowerSupply画面遷移のルートナビゲーション管理クラス
    /// </summary>
    public class CheckPowerSupplyRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 実際に次に遷移する次の画面名称を返す。
        /// </summary>
        /// <returns></returns>
        public override string GetNextViewModelName()
        {
            // The as-cast gives null for a result of any other type, and null never equals
            // Disable, so such results lead to the search.
            var wifiNicState = ActivityHistory.LastProcessAsClone.ProcessResult as WifiNicState?;
            if (wifiNicState == WifiNicState.Disable)
            {
                return "WirelessNicEnableViewModel";
            }
            return "SearchFullPrinterViewModel";
        }
    }
}
