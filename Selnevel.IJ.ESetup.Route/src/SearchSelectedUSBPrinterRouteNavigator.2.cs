using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Properties;
using System.Linq;
using static Selnevel.IJ.Common.ViewModel.Activity.ActivityHistory;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// SearchSelectedUSBPrinterRouteNavigator
    /// </summary>
    public class SearchSelectedUSBPrinterRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// Determines the next ViewModel depending on LastCommand and LastProcess.
        /// </summary>
        /// <returns>A name of ViewModel representing next View.</returns>
        public override string GetNextViewModelName()
        {
            // First throws when there is no StartupProcess entry.
            var startupProc = LastProcessListAsClone.First(vp => vp.ProcessName == "StartupProcess");
            var result = startupProc.ProcessResult as object[];
            // The result of this call is discarded, but First throws if the array holds no bool.
            result.First(res => res is bool);

            // Both Success and a true flag are needed to detect the device. Otherwise the user is
            // asked to connect USB.
            if (result.Contains(ViewProcessResult.Success) && result.Contains(true))
            {
                return "DetectUSBDeviceViewModel";
            }
            return "WaitConnectUSBViewModel";
        }
    }
}
