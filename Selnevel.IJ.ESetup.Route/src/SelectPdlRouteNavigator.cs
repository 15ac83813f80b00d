/*
 * Sends InnerGotoNextCommand to DriverInstallViewModel and every other last command to null; the
 * command is read without a null check, so a null last command throws.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    public class SelectPdlRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            var lastCommandName = ActivityHistory.LastCommandAsClone.CommandName;

            if (lastCommandName == "InnerGotoNextCommand")
            {
                return "DriverInstallViewModel";
            }
            else
            {
                return null;
            }

        }
    }
}
