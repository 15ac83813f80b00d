/*
 * After the search that follows the cloud step, a Success result from the last process leads to
 * the cloud connection success screen and any other result to the cloud failure screen.
 */
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// SearchPrinterAfterCLS画面遷移のルートナビゲーション管理クラス
    /// </summary>
    public class SearchPrinterAfterCLSRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 実際に次に遷移する次の画面名称を返す。
        /// </summary>
        /// <returns></returns>
        public override string GetNextViewModelName()
        {
            // The cast needs a boxed ViewProcessResult.
            if ((ViewProcessResult)LastProcess.ProcessResult == ViewProcessResult.Success)
            {
                return "CLSConnectionSuccessViewModel";
            }
            return "CLSFailViewModel";
        }
    }
}
