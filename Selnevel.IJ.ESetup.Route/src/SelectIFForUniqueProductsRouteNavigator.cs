/*
 * Chooses the view after interface selection for unique products. The Wi-Fi choice reads network,
 * connection, induction and support flags from the process result array in priority order, and the
 * wired choice reads a cable flag. Connect goes to the CLS connection view, and unmatched commands
 * return null.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using static Selnevel.IJ.Common.ViewModel.Activity.ActivityHistory;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// SelectIFForUniqueProductsRouteNavigator
    /// </summary>
    public class SelectIFForUniqueProductsRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// Determines the next ViewModel depending on LastCommand and LastProcess.
        /// </summary>
        /// <returns>A name of ViewModel representing next View.</returns>
        public override string GetNextViewModelName()
        {
            var commandName = LastCommandAsClone?.CommandName;
            // A missing process or a non-array result leaves this null, and every Wi-Fi flag below
            // is then null. The wired branch, by contrast, indexes it directly.
            var processResults = LastProcessAsClone?.ProcessResult as object[];
            switch (commandName)
            {
                case "InnerGotoNextCommand":
                    return "ConnectionCheckForUSBPrinterViewModel";
                case "SelectWifiIfInnerCommand":
                    {
                        // Index 2 is skipped here because it holds the flag read by the wired
                        // branch. Absent or mistyped entries become null.
                        var isFoundFromNetwork = processResults?[0] as bool?;
                        var isWifiConnected = processResults?[1] as bool?;
                        var appCLSInductionResult = processResults?[3] as AppCLSInductionResult?;
                        var isITPSupport = processResults?[4] as bool?;
                        var isCLSSupport = processResults?[5] as bool?;

                        // The checks run in priority order: an existing Wi-Fi connection wins over
                        // a network find, which wins over all induction logic.
                        if (isWifiConnected == true)
                        {
                            return "SelectIFForWirelessViewModel";
                        }

                        if (isFoundFromNetwork == true)
                        {
                            return "ConnectionCheckForNWPrinterViewModel";
                        }

                        // For Executable, ITP and CLS both true go to induction, ITP true with CLS
                        // not true falls through to the manual view, and ITP false or null goes to
                        // WCKeyCheck.
                        if (appCLSInductionResult.HasValue &&
                            appCLSInductionResult.Value == AppCLSInductionResult.Executable)
                        {
                            if (isITPSupport.HasValue && isITPSupport.Value)
                            {
                                if (isCLSSupport.HasValue && isCLSSupport.Value)
                                {
                                    return "InductionLocationServiceViewModel";
                                }
                            }
                            else
                            {
                                return "WCKeyCheckViewModel";
                            }
                        }
                        else if (appCLSInductionResult.HasValue &&
                            appCLSInductionResult.Value == AppCLSInductionResult.Indeterminant &&
                            isITPSupport.HasValue && isITPSupport.Value &&
                            isCLSSupport.HasValue && isCLSSupport.Value)
                        {
                            // Indeterminant reaches induction only when both support flags are
                            // true. Otherwise it also ends at the manual view.
                            return "InductionLocationServiceViewModel";
                        }

                        return "WebTRLManualWithBackButtonViewModel";
                    }
                case "SelectWiredIfInnerCommand":
                    {
                        // The value is unboxed directly, so this command needs a non-null array
                        // holding a bool at index 2. True routes to the network-printer check and
                        // false to the wired web view.
                        var isConnectedCable = (bool)processResults[2];
                        if (isConnectedCable)
                        {
                            return "ConnectionCheckForNWPrinterViewModel";
                        }
                        return "WebTRLWiredViewModel";
                    }
                case "ConnectCommand":
                    // Connect skips the checks and goes straight to the CLS connection view.
                    return "CLSConnectionViewModel";
                default:
                    return null;
            }
        }
    }
}
