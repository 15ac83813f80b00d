/*
 * Chooses the next view model from the name of the last command in the activity history: agreeing
 * leads to the install view model, and the select-OK inner command leads to the disagree view
 * model.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    public class EspRouteNavigator : RouteNavigatorBase
    {
        #region Public method.

        /// <inheritdoc />
        public override string GetNextViewModelName()
        {
            switch (ActivityHistory.LastCommandAsClone?.CommandName)
            {
                case "AgreeCommand":
                    return "EspInstallViewModel";
                case "InnerCommandForSelectOk":
                    return "EspInstallDisagreeViewModel";
                default:
                    // Also reached when no last command exists, because the null-conditional
                    // access yields null.
                    return null;
            }
        }

        #endregion Public method.
    }
}
