/*
 * Always routes from the EspInstall screen to the location service check, ignoring the recorded
 * commands and process results.
 */
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// EspInstall画面遷移のルートナビゲーション管理クラス
    /// </summary>
    public class EspInstallRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 実際に次に遷移する次の画面名称を返す。
        /// </summary>
        /// <returns></returns>
        public override string GetNextViewModelName()
        {
            return "CheckLocationServiceViewModel";
        }
    }
}
