/*
 * Sends the flow to the power-supply check view model every time, because the next view model name
 * is fixed and no command history is read.
 */
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    public class EspInstallDisagreeRouteNavigator : RouteNavigatorBase
    {
        #region Constructors

        #endregion Constructors

        #region Public method.

        public override string GetNextViewModelName()
        {
            // Return ViewModel name for "CheckPowerSupply".
            return "CheckPowerSupplyViewModel";
        }

        #endregion Public method.
    }
}
