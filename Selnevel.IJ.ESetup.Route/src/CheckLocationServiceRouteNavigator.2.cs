using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// CheckLocationServiceRouteNavigator
    /// </summary>
    public class CheckLocationServiceRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// Determines the next ViewModel depending on LastCommand and LastProcess.
        /// </summary>
        /// <returns>A name of ViewModel representing next View.</returns>
        public override string GetNextViewModelName()
        {
            // Always moves on to the power supply check, whatever command or process result came
            // last.
            return "CheckPowerSupplyViewModel";
        }
    }
}
