/*
 * After sending settings, a Success result from the last process goes on to the printer search
 * that follows the cloud step, and any other result goes to the cloud failure screen.
 */
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// CLSSendSettings画面遷移のルートナビゲーション管理クラス
    /// </summary>
    public class CLSSendSettingsRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 実際に次に遷移する次の画面名称を返す。
        /// </summary>
        /// <returns></returns>
        public override string GetNextViewModelName()
        {
            if ((ViewProcessResult)LastProcess.ProcessResult == ViewProcessResult.Success)
            {
                return "SearchPrinterAfterCLSViewModel";
            }
            return "CLSFailViewModel";
        }
    }
}
