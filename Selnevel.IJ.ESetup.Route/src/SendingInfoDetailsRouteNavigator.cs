/*
 * Always routes from the sending info details screen to the EspInstall screen, regardless of which
 * command closed it or any process result.
 */
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// SendingInfoDetails画面遷移のルートナビゲーション管理クラス
    /// </summary>
    public class SendingInfoDetailsRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 実際に次に遷移する次の画面名称を返す。
        /// </summary>
        /// <returns></returns>
        public override string GetNextViewModelName()
        {
            return "EspInstallViewModel";
        }
    }
}
