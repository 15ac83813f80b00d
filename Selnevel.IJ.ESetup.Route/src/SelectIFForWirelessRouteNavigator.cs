/*
 * Routes from the wireless interface choice using the last command name and the last process
 * result, read as an object array holding four values. InnerGotoNextCommand goes straight to the
 * connection check. SelectInfraInnerCommand tests those values in priority order. Any other or
 * missing command returns null.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.Route
{
    public class SelectIFForWirelessRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            string lastCommandName = ActivityHistory.LastCommandAsClone?.CommandName;
            // If the result is missing or not an object[], every value below becomes null and the
            // route ends at the manual screen; an array with fewer than four elements throws on
            // indexing.
            object[] lastProcessResult = ActivityHistory.LastProcessAsClone?.ProcessResult as object[];

            switch (lastCommandName)
            {
                case "InnerGotoNextCommand":
                    return "ConnectionCheckForNWPrinterViewModel";

                case "SelectInfraInnerCommand":
                    // The as casts turn a wrongly typed element into null rather than throwing, so
                    // that value counts as unset.
                    bool? canUseLocationService = lastProcessResult?[0] as bool?;
                    AppCLSInductionResult? inductionResult = lastProcessResult?[1] as AppCLSInductionResult?;
                    bool? saveCLSLocationInfo = lastProcessResult?[2] as bool?;
                    bool? isConnectCLS = lastProcessResult?[3] as bool?;

                    // This flag outranks the others, e.g. {true, Indeterminant, false, false}
                    // still goes to the connection check.
                    if (canUseLocationService == true)
                    {
                        return "ConnectionCheckForNWPrinterViewModel";
                    }

                    // Executable with the save flag not true goes to the key check; with it true but no
                    // connection it falls through to the manual screen.
                    if (inductionResult != null && inductionResult == AppCLSInductionResult.Executable)
                    {
                        if (saveCLSLocationInfo != null && saveCLSLocationInfo == true)
                        {
                            if (isConnectCLS != null && isConnectCLS == true)
                            {
                                return "InductionLocationServiceViewModel";
                            }
                        }
                        else
                        {
                            return "WCKeyCheckViewModel";
                        }
                    }
                    else if (inductionResult != null && inductionResult == AppCLSInductionResult.Indeterminant)
                    {
                        if (saveCLSLocationInfo != null && saveCLSLocationInfo == true)
                        {
                            if (isConnectCLS != null && isConnectCLS == true)
                            {
                                return "InductionLocationServiceViewModel";
                            }
                        }
                    }

                    // Reached for any other induction value or a failed nested check, e.g. {false,
                    // Executable, true, false}.
                    return "WebTRLManualWithBackButtonViewModel";

                default:
                    return null;
            }
        }
    }
}
