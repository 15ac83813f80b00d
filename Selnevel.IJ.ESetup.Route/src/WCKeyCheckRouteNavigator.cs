/*
 * Maps four inner command names straight to view model names. The null-conditional read means a
 * missing last command falls to the default, just like any unlisted name, and returns null. No
 * process result is consulted, so the route depends on the command alone.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    public class WCKeyCheckRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            switch (ActivityHistory.LastCommandAsClone?.CommandName)
            {
                case "InnerGotoWCYesCommand":
                    return "WCKeyPushInstructionViewModel";

                case "InnerGotoWCNoCommand":
                    return "WebTRLCLSViewModel";

                case "InnerSelectIFForCommonProductsCommand":
                    return "SelectIFForCommonProductsViewModel";

                case "InnerSelectIFForUniqueProductsCommand":
                    return "SelectIFForUniqueProductsViewModel";

                default:
                    return null;
            }
        }
    }
}
