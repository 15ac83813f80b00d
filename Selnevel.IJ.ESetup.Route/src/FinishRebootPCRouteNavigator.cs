/*
 * Ignores the activity history and always returns an empty string, not null, as the next view
 * model name.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    public class FinishRebootPCRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            return string.Empty;
        }
    }
}
