/*
 * Picks the next screen after a successful connection from the first earlier step named
 * PreNextProcess or PreAutoNavigateProcess in the last process list: a true result, an Uluru launch
 * that may download the PESP package, leads to that download first, false to the unique products
 * download.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using System.Linq;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// 正常完了時のルートナビゲーション管理クラス
    /// </summary>
    public class ConnectionSuccessRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 実際に次に遷移する次の画面名称を返す。
        /// </summary>
        /// <returns></returns>
        public override string GetNextViewModelName()
        {
            // Whichever of the two names appears first in the list is used, and its result must be
            // a boxed bool for Value to be read.
            if ((ActivityHistory.LastProcessListAsClone.FirstOrDefault(vp => vp.ProcessName == "PreNextProcess" || vp.ProcessName == "PreAutoNavigateProcess")?.ProcessResult as bool?).Value)
            {
                return "UluruPESPDLViewModel";
            }
            return "UniqueProductsDLViewModel";
        }
    }
}
