/*
 * Always routes from the no-continue variant of the post-induction printer info download to
 * interface selection for unique products, without consulting any history.
 */
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// PrinterInfoDLAfterCLSInductionNoContinue画面遷移のルートナビゲーション管理クラス
    /// </summary>
    public class PrinterInfoDLAfterCLSInductionNoContinueRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 実際に次に遷移する次の画面名称を返す。
        /// </summary>
        /// <returns></returns>
        public override string GetNextViewModelName()
        {
            return "SelectIFForUniqueProductsViewModel";
        }
    }
}
