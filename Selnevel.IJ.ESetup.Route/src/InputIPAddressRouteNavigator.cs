/*
 * Always routes from the IP address entry screen to the search by IP address screen; no command or
 * process result is consulted.
 */
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// InputIPAddress画面遷移のルートナビゲーション管理クラス
    /// </summary>
    public class InputIPAddressRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 実際に次に遷移する次の画面名称を返す。
        /// </summary>
        /// <returns></returns>
        public override string GetNextViewModelName()
        {
            return "SearchPrinterWithIPAddressViewModel";
        }
    }
}
