/*
 * Chooses the view after interface selection for common products. The Wi-Fi choice reads an
 * induction result and two support flags from the process result array to pick location-service
 * induction, WCKeyCheck or the manual web view, while the other commands map directly.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using static Selnevel.IJ.Common.ViewModel.Activity.ActivityHistory;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// SelectIFForCommonProductsRouteNavigator
    /// </summary>
    public class SelectIFForCommonProductsRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// Determines the next ViewModel depending on LastCommand and LastProcess.
        /// </summary>
        /// <returns>A name of ViewModel representing next View.</returns>
        public override string GetNextViewModelName()
        {
            var commandName = LastCommandAsClone?.CommandName;
            // This is null when there is no last process or the result is not an array, and the
            // Wi-Fi branch then sees only null flags. A non-null array needs at least three
            // elements.
            var processResults = LastProcessAsClone?.ProcessResult as object[];
            switch (commandName)
            {
                case "InnerGotoNextCommand":
                    return "ConnectionCheckForUSBPrinterViewModel";
                case "SelectWifiIfInnerCommand":
                    {
                        // The as-casts yield null for an absent element or one of another type, so
                        // each condition holds only for that exact value.
                        var appCLSInductionResult = processResults?[0] as AppCLSInductionResult?;
                        var isITPSupport = processResults?[1] as bool?;
                        var isCLSSupport = processResults?[2] as bool?;
                        if (appCLSInductionResult.HasValue &&
                            appCLSInductionResult.Value == AppCLSInductionResult.ConnectTypeUsb)
                        {
                            if (isITPSupport.HasValue && isITPSupport.Value)
                            {
                                // With ConnectTypeUsb and ITP support, a CLS flag that is not true
                                // leaves this block and ends at the manual web view below.
                                if (isCLSSupport.HasValue && isCLSSupport.Value)
                                {
                                    return "InductionLocationServiceViewModel";
                                }
                            }
                            else
                            {
                                // Reached for ConnectTypeUsb whenever the ITP flag is false or
                                // null, whatever the CLS flag holds.
                                return "WCKeyCheckViewModel";
                            }
                        }
                        else if (appCLSInductionResult.HasValue &&
                            appCLSInductionResult.Value == AppCLSInductionResult.Skip &&
                            isITPSupport.HasValue && isITPSupport.Value &&
                            isCLSSupport.HasValue && isCLSSupport.Value)
                        {
                            // Skip leads to induction only when both flags are true. For example,
                            // Skip with the CLS flag false ends at the manual web view.
                            return "InductionLocationServiceViewModel";
                        }

                        return "WebTRLManualWithBackButtonViewModel";
                    }
                case "SelectWiredIfInnerCommand":
                    return "WebTRLWiredViewModel";
                case "IPSearchButtonCommand":
                    return "InputIPAddressViewModel";
                default:
                    return null;
            }
        }
    }
}
