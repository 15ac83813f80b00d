/*
 * Routes from the wireless router check screen by last command. Continue decides from its pre-next
 * array of induction result, location service denial and administrator account by the same rules
 * as the Wi-Fi branch of the common products interface selection. Another interface reads its
 * pre-next flag: with a target printer it leads to interface selection for unique products,
 * without one to the common products one. The confirmation popup, shown only for a target CLS
 * printer, connects through CLS or returns to interface selection for unique products. Other
 * commands give null.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// WirelessRouterCheck画面遷移のルートナビゲーション管理クラス
    /// </summary>
    public class WirelessRouterCheckRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 実際に次に遷移する次の画面名称を返す。
        /// </summary>
        /// <returns></returns>
        public override string GetNextViewModelName()
        {
            string lastCommand = ActivityHistory.LastCommandAsClone?.CommandName;
            object lastProcessResult = ActivityHistory.LastProcessAsClone?.ProcessResult;
            switch (lastCommand)
            {
                case "ContinueCommand":
                    {
                        // Each element is cast with as, so a missing array or a wrong type becomes
                        // null and ends on the manual screen.
                        object[] resultParams = lastProcessResult as object[];
                        var cLSInductionResult = resultParams?[0] as AppCLSInductionResult?;
                        var isDeniedLocationService = resultParams?[1] as bool?;
                        var isAdminAccount = resultParams?[2] as bool?;
                        if (cLSInductionResult == AppCLSInductionResult.Executable)
                        {
                            // Location service not denied goes to the WCKey check; denied goes to
                            // location service induction for an administrator only.
                            if (isDeniedLocationService != true)
                            {
                                return "WCKeyCheckViewModel";
                            }

                            if (isAdminAccount == true)
                            {
                                return "InductionLocationServiceViewModel";
                            }
                        }
                        else if (cLSInductionResult == AppCLSInductionResult.Indeterminant
                            && isDeniedLocationService == true
                            && isAdminAccount == true)
                        {
                            return "InductionLocationServiceViewModel";
                        }

                        return "WebTRLManualWithBackButtonViewModel";
                    }
                case "OtherConnectIFCommand":
                    // The pre-next result is true when a target printer exists.
                    if (lastProcessResult as bool? == true)
                    {
                        return "SelectIFForUniqueProductsViewModel";
                    }
                    return "SelectIFForCommonProductsViewModel";
                case "ConnectCommand":
                    return "CLSConnectionViewModel";
                case "OtherConnectIFInPopupCommand":
                    return "SelectIFForUniqueProductsViewModel";
                default:
                    return null;
            }
        }
    }
}
