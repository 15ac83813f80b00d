/*
 * Routes from the Uluru PESP download screen, which downloads the common packages before the
 * model's own package when the launch allows it. The screen advances by itself unless the download
 * failed, when it shows the error popup instead; a cancelled download leads to the canceling
 * screen, as the unique products download does, and any other result to the unique products
 * download. Other commands give null.
 */
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// UluruPESPDL画面遷移のルートナビゲーション管理クラス
    /// </summary>
    public class UluruPESPDLRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 実際に次に遷移する次の画面名称を返す。
        /// </summary>
        /// <returns></returns>
        public override string GetNextViewModelName()
        {
            string lastCommand = ActivityHistory.LastCommandAsClone?.CommandName;
            switch (lastCommand)
            {
                case "AutoNavigateCommand":
                    var result = ActivityHistory.LastProcessListAsClone?.FirstOrDefault(vp => vp.ProcessName == "StartupProcess")?.ProcessResult;
                    if (result is ViewProcessResult viewProcessResult && viewProcessResult == ViewProcessResult.Cancel)
                    {
                        return "UniqueProductsDLCancelingViewModel";
                    }
                    return "UniqueProductsDLViewModel";
                default:
                    return null;
            }
        }
    }
}
