/*
 * Chooses the interface selection screen from the last recorded process result, read as a flag:
 * true leads to the unique products variant and false to the common products one.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// Induction2TRL画面遷移のルートナビゲーション管理クラス
    /// </summary>
    public class InductionToTRLRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 実際に次に遷移する次の画面名称を返す。
        /// </summary>
        /// <returns></returns>
        public override string GetNextViewModelName()
        {
            // The cast requires the last process result to be a boxed bool.
            if ((bool)ActivityHistory.LastProcessAsClone.ProcessResult)
            {
                return "SelectIFForUniqueProductsViewModel";
            }
            return "SelectIFForCommonProductsViewModel";
        }
    }
}
