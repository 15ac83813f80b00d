/*
 * Always routes from the welcome screen to the common products download screen; no command or
 * process result from the history is consulted.
 */
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// Welcome画面遷移のルートナビゲーション管理クラス
    /// </summary>
    public class WelcomeRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 実際に次に遷移する次の画面名称を返す。
        /// </summary>
        /// <returns></returns>
        public override string GetNextViewModelName()
        {
            return "CommonProductsDLViewModel";
        }
    }
}
