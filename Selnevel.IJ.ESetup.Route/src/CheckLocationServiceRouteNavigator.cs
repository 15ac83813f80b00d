/*
 * Always sends the location service check screen on to the power supply check, whatever command or
 * process result the history holds.
 */
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// CheckLocationService画面遷移のルートナビゲーション管理クラス
    /// </summary>
    public class CheckLocationServiceRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 実際に次に遷移する次の画面名称を返す。
        /// </summary>
        /// <returns></returns>
        public override string GetNextViewModelName()
        {
            return "CheckPowerSupplyViewModel";
        }
    }
}
