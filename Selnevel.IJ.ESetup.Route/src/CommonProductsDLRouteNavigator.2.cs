/*
 * Routes from the common products download view. Automatic navigation goes on to the EULA on
 * success and otherwise to the canceling view, while the selection commands open the sending-info
 * details or the EULA directly.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Properties;
using static Selnevel.IJ.Common.ViewModel.Activity.ActivityHistory;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// CommonProductsDLRouteNavigator
    /// </summary>
    public class CommonProductsDLRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// Determines the next ViewModel depending on LastCommand and LastProcess.
        /// </summary>
        /// <returns>A name of ViewModel representing next View.</returns>
        public override string GetNextViewModelName()
        {
            var command = LastCommandAsClone;
            var result = LastProcessAsClone?.ProcessResult;
            switch (command.CommandName)
            {
                case "AutoNavigateCommand":
                    // Equals matches only a boxed ViewProcessResult.Success, so a value of any
                    // other kind or type drops through.
                    if (result.Equals(ViewProcessResult.Success))
                    {
                        return "EulaViewModel";
                    }
                    // This break, rather than a return, is what sends an unsuccessful automatic
                    // run to the canceling view below.
                    break;
                case "InnerCommandForSelectYes":
                // Both command names lead to the same details view through case fall-through.
                case "ShowSendingInfoDetailsCommand":
                    return "SendingInfoDetailsViewModel";
                case "InnerCommandForSelectNo":
                    return "EulaViewModel";
                case "ShowSendingInfoDetailsForChinaCommand":
                    return "SendingInfoDetailsForCNViewModel";
                default:
                    return null;
            }

            return "CommonProductsDLCancelingViewModel";
        }
    }
}
