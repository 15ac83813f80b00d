/*
 * Routes from the common products download screen using the last command and, for an automatic
 * advance, the last process result; user choices map straight to the sending info details screens
 * or the licence screen, and unknown commands give null.
 */
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.Route
{
    /// <summary>
    /// CommonProductsDL画面遷移のルートナビゲーション管理クラス
    /// </summary>
    public class CommonProductsDLRouteNavigator : RouteNavigatorBase
    {
        /// <summary>
        /// 実際に次に遷移する次の画面名称を返す。
        /// </summary>
        /// <returns></returns>
        public override string GetNextViewModelName()
        {
            ViewCommand lastCommand = ActivityHistory.LastCommandAsClone;
            // The result may be null when no process is recorded; only the AutoNavigateCommand
            // branch reads it, and that branch needs it present.
            object lastProcessResult = ActivityHistory.LastProcessAsClone?.ProcessResult;
            switch (lastCommand.CommandName)
            {
                case "AutoNavigateCommand":
                    {
                        // Equals compares against the boxed enum, so a ViewProcessResult.Success
                        // result goes to the licence screen and any other value goes to the
                        // canceling screen.
                        if (lastProcessResult.Equals(ViewProcessResult.Success))
                        {
                            return "EulaViewModel";
                        }
                        return "CommonProductsDLCancelingViewModel";
                    }
                // Selecting yes and asking for details both show the same details screen.
                case "InnerCommandForSelectYes":
                case "ShowSendingInfoDetailsCommand":
                    {
                        return "SendingInfoDetailsViewModel";
                    }
                case "InnerCommandForSelectNo":
                    {
                        return "EulaViewModel";
                    }
                case "ShowSendingInfoDetailsForChinaCommand":
                    {
                        return "SendingInfoDetailsForCNViewModel";
                    }
                default:
                    return null;
            }
        }
    }
}
