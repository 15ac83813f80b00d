/*
 * Moves on to the location service check only when the last command was AgreeEULACommand; any
 * other command, or none recorded, returns null so no next screen is chosen.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// EULA画面遷移のルートナビゲーション管理クラス
    /// </summary>
    public class EulaRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 実際に次に遷移する次の画面名称を返す。
        /// </summary>
        /// <returns></returns>
        public override string GetNextViewModelName()
        {
            if (ActivityHistory.LastCommandAsClone?.CommandName == "AgreeEULACommand")
            {
                return "CheckLocationServiceViewModel";
            }
            return null;
        }
    }
}
