/*
 * Unboxes the last process result as bool: true returns SearchTargetWirelessPrinterViewModel and
 * false returns SearchWirelessPrinterViewModel. A null or non-bool result throws on the cast.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    public class WebTRLManualRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            if ((bool)ActivityHistory.LastProcessAsClone.ProcessResult)
            {
                return "SearchTargetWirelessPrinterViewModel";
            }
            else
            {
                return "SearchWirelessPrinterViewModel";
            }
        }
    }
}
