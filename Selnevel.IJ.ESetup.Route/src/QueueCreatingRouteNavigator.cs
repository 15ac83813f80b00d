/*
 * Picks the next view model from the last command and the StartupProcess entry in the last process
 * list. BackToTopCommand goes to WelcomeViewModel. AutoNavigateCommand goes to
 * SetupCompleteViewModel only when StartupProcess reported Success. Every other case returns null.
 */
using System;
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.Route
{
    public class QueueCreatingRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            var viewCommand = ActivityHistory.LastCommandAsClone;
            // The lookup runs before the switch, so First throws when no StartupProcess entry
            // exists, even for BackToTopCommand.
            var nextProcess = ActivityHistory.LastProcessListAsClone.First(vp => vp.ProcessName == "StartupProcess");

            switch (viewCommand.CommandName)
            {
                case "BackToTopCommand":
                    return "WelcomeViewModel";

                case "AutoNavigateCommand":
                    if ((nextProcess.ProcessResult).Equals(ViewProcessResult.Success))
                    {
                        return "SetupCompleteViewModel";
                    }
                    break;
                default:
                    break;
            }
            return null;
        }
    }
}
