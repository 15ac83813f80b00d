/*
 * Routes from the location service induction screen by which inner command was issued: location
 * service off leads to the manual WebTRL screen with a back button, on leads to the WCKey check,
 * and anything else gives null.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// InductionLocationService画面遷移のルートナビゲーション管理クラス
    /// </summary>
    public class InductionLocationServiceRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 実際に次に遷移する次の画面名称を返す。
        /// </summary>
        /// <returns></returns>
        public override string GetNextViewModelName()
        {
            // A missing command yields a null name and so the default branch.
            string lastCommand = ActivityHistory.LastCommandAsClone?.CommandName;
            switch (lastCommand)
            {
                case "InnerNextLocationServiceOffCommand":
                    return "WebTRLManualWithBackButtonViewModel";
                case "InnerNextLocationServiceOnCommand":
                    return "WCKeyCheckViewModel";
                default:
                    return null;
            }
        }
    }
}
