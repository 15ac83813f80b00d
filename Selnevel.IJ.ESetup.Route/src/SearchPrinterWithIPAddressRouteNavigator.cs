/*
 * Routes from the search by IP address: searching again returns to address entry, and an automatic
 * advance checks the StartupProcess result in the last process list, moving to the success screen
 * only on Success.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using System.Linq;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// SearchPrinterWithIPAddress画面遷移のルートナビゲーション管理クラス
    /// </summary>
    public class SearchPrinterWithIPAddressRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 実際に次に遷移する次の画面名称を返す。
        /// </summary>
        /// <returns></returns>
        public override string GetNextViewModelName()
        {
            string lastCommand = ActivityHistory.LastCommandAsClone?.CommandName;
            // The StartupProcess entry must exist before the switch runs, whichever command was
            // issued.
            ViewProcess startupProcessView = ActivityHistory.LastProcessListAsClone.First(vp => vp.ProcessName == "StartupProcess");
            switch (lastCommand)
            {
                case "AutoNavigateCommand":
                    if (startupProcessView.ProcessResult.Equals(ViewProcessResult.Success))
                    {
                        return "SearchPrinterWithIPAddressSuccessViewModel";
                    }
                    // A non-Success result on automatic advance returns null, so no next screen is
                    // chosen.
                    return null;
                case "SearchAgainCommand":
                    return "InputIPAddressViewModel";
                default:
                    return null;
            }
        }
    }
}
