/*
 * Picks the next view model name from the most recent command in the activity history:
 * BackToTopCommand leads to WelcomeViewModel, AutoNavigateCommand to QueueCreatingViewModel, and
 * any other command name returns null.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    public class DriverInstallRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            // The last command is read without a null check, so a null LastCommandAsClone throws
            // here.
            var viewCommand = ActivityHistory.LastCommandAsClone;

            switch (viewCommand.CommandName)
            {
                case "BackToTopCommand":
                    return "WelcomeViewModel";
                case "AutoNavigateCommand":
                    return "QueueCreatingViewModel";
                default:
                    return null;
            }
        }
    }
}
