/*
 * Picks the view that follows the CLS connection view by matching the last command's name. Only
 * automatic navigation also reads the last process result, and any other name yields null.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// CLSConnectionRouteNavigator
    /// </summary>
    public class CLSConnectionRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// Determines the next ViewModel depending on LastCommand and LastProcess.
        /// </summary>
        /// <returns>A name of ViewModel representing next View.</returns>
        public override string GetNextViewModelName()
        {
            switch (LastCommand.CommandName)
            {
                case "AutoNavigateCommand":
                    // The result is cast to ViewProcessResult, so it must unbox to that enum. Any
                    // value other than Success routes to the failure view.
                    if ((ViewProcessResult)LastProcess.ProcessResult == ViewProcessResult.Success)
                    {
                        return "CLSSendSettingsViewModel";
                    }
                    return "CLSFailViewModel";
                case "InnerGotoNextCommand":
                    return "CLSSendSettingsViewModel";
                case "InnerGotoClsFailCommand":
                    return "CLSFailViewModel";
                case "OtherSelectionButtonCommand":
                    return "CLSDisconnectViewModel";
                default:
                    return null;
            }
        }
    }
}
