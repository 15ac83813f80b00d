/*
 * Always routes from the post-induction printer info download to the cloud connection screen,
 * whereas its no-continue variant goes to interface selection.
 */
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// PrinterInfoDLAfterCLSInduction画面遷移のルートナビゲーション管理クラス
    /// </summary>
    public class PrinterInfoDLAfterCLSInductionRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 実際に次に遷移する次の画面名称を返す。
        /// </summary>
        /// <returns></returns>
        public override string GetNextViewModelName()
        {
            return "CLSConnectionViewModel";
        }
    }
}
