/*
 * Routes from the USB connection wait. AutoNavigateCommand goes to device detection, and
 * OtherConnectIFCommand goes to one of two interface selection screens depending on the
 * PreNextProcess result. Any other command returns null.
 */
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    public class WaitConnectUSBRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            var viewCommand = ActivityHistory.LastCommandAsClone;
            // Read as bool?, so a missing entry or a non-bool result becomes null instead of
            // throwing.
            var processResult = ActivityHistory.LastProcessListAsClone.FirstOrDefault(vp => vp.ProcessName == "PreNextProcess")?.ProcessResult as bool?;

            switch (viewCommand.CommandName)
            {
                case "AutoNavigateCommand":
                    return "DetectUSBDeviceViewModel";

                case "OtherConnectIFCommand":
                    // Null and false both lead to the common products screen; only true gives the
                    // unique products one.
                    if (processResult != null && processResult.GetValueOrDefault())
                    {
                        return "SelectIFForUniqueProductsViewModel";
                    }
                    else
                    {
                        return "SelectIFForCommonProductsViewModel";
                    }

                default:
                    return null;
            }
        }
    }
}
