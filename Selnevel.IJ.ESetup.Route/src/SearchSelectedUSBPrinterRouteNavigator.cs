/*
 * After searching for the selected USB printer, reads the StartupProcess result as an object array
 * and goes to USB device detection only when it holds both ViewProcessResult.Success and true;
 * otherwise it goes to the screen that waits for a USB connection.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using System.Linq;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// SearchSelectedUSBPrinter画面遷移のルートナビゲーション管理クラス
    /// </summary>
    public class SearchSelectedUSBPrinterRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 実際に次に遷移する次の画面名称を返す。
        /// </summary>
        /// <returns></returns>
        public override string GetNextViewModelName()
        {
            var results = ActivityHistory.LastProcessListAsClone.First(vp => vp.ProcessName == "StartupProcess").ProcessResult as object[];
            results.First(res => res is bool);
            // Contains compares elements with Equals regardless of position, so [true, Success]
            // matches as well as [Success, true].
            if (results.Contains(ViewProcessResult.Success) && results.Contains(true))
            {
                return "DetectUSBDeviceViewModel";
            }
            return "WaitConnectUSBViewModel";
        }
    }
}
