/*
 * Routes from interface selection for common products: the USB continue, wired and IP search
 * commands map to fixed screens, while the Wi-Fi command decides from the last process result, an
 * array of induction result, IP address reachability, TRL reachability and wireless adapter state,
 * tested in that priority with IsUluruLaunch not involved.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// SelectIFForCommonProducts画面遷移のルートナビゲーション管理クラス
    /// </summary>
    public class SelectIFForCommonProductsRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 実際に次に遷移する次の画面名称を返す。
        /// </summary>
        /// <returns></returns>
        public override string GetNextViewModelName()
        {
            string lastCommand = ActivityHistory.LastCommandAsClone?.CommandName;
            // The as-cast gives null for any other result type, and the null-conditional indexing
            // below then yields null for every element.
            object[] resultParams = ActivityHistory.LastProcessAsClone?.ProcessResult as object[];
            switch (lastCommand)
            {
                case "InnerGotoNextCommand":
                    return "ConnectionCheckForUSBPrinterViewModel";
                case "SelectWifiIfInnerCommand":
                    // Each element is cast with as, so a wrong type becomes null; the array still
                    // needs at least four elements.
                    var cLSInductionResult = resultParams?[0] as AppCLSInductionResult?;
                    var iPAddressAccessible = resultParams?[1] as bool?;
                    var tRLAccessible = resultParams?[2] as bool?;
                    var wifiNicState = resultParams?[3] as WifiNicState?;
                    // An unconnected or unknown adapter state goes to the router check before any
                    // other test.
                    if (!IsWifiNicConnected(wifiNicState))
                    {
                        return "WirelessRouterCheckViewModel";
                    }
                    else if (cLSInductionResult == AppCLSInductionResult.Executable)
                    {
                        // Example: Executable with IP not true goes to the WCKey check; Executable with IP
                        // true and TRL true goes to location service induction; Executable with IP true
                        // but TRL not true falls through to the manual screen.
                        if (iPAddressAccessible == true)
                        {
                            if (tRLAccessible == true)
                            {
                                return "InductionLocationServiceViewModel";
                            }
                        }
                        else
                        {
                            return "WCKeyCheckViewModel";
                        }
                    }
                    else if (cLSInductionResult == AppCLSInductionResult.Indeterminant)
                    {
                        // Indeterminant needs both flags true; any other value, or another induction
                        // result, ends on the manual screen with a back button.
                        if (iPAddressAccessible == true
                            && tRLAccessible == true)
                        {
                            return "InductionLocationServiceViewModel";
                        }
                    }
                    return "WebTRLManualWithBackButtonViewModel";
                case "SelectWiredIfInnerCommand":
                    return "WebTRLWiredViewModel";
                case "IPSearchButtonCommand":
                    return "InputIPAddressViewModel";
                default:
                    return null;
            }
        }

        /// <summary>
        /// True only for WifiNicState.Connected; null and every other state count as not connected.
        /// </summary>
        private bool IsWifiNicConnected(WifiNicState? wifiNicState)
        {
            if (wifiNicState == WifiNicState.Connected)
            {
                return true;
            }
            return false;
        }
    }
}
