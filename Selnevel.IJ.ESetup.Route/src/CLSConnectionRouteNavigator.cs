/*
 * Routes from the cloud connection screen by last command, read through the base class LastCommand
 * and LastProcess members; only an automatic advance looks at the process result, with Success
 * picking the send settings screen and anything else the fail screen.
 */
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// CLSConnection画面遷移のルートナビゲーション管理クラス
    /// </summary>
    public class CLSConnectionRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 実際に次に遷移する次の画面名称を返す。
        /// </summary>
        /// <returns></returns>
        public override string GetNextViewModelName()
        {
            switch (LastCommand.CommandName)
            {
                case "AutoNavigateCommand":
                    {
                        // The cast needs the last process result to be a boxed ViewProcessResult.
                        if ((ViewProcessResult)LastProcess.ProcessResult == ViewProcessResult.Success)
                        {
                            return "CLSSendSettingsViewModel";
                        }
                        return "CLSFailViewModel";
                    }
                // The two inner commands force one outcome each without consulting any result.
                case "InnerGotoNextCommand":
                    return "CLSSendSettingsViewModel";
                case "InnerGotoClsFailCommand":
                    return "CLSFailViewModel";
                // Unlisted commands fall to the default and give null.
                case "OtherSelectionButtonCommand":
                    return "CLSDisconnectViewModel";
                default:
                    return null;
            }
        }
    }
}
