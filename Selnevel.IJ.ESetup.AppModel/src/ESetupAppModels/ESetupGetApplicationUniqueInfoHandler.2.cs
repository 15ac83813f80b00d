/*
 * Supplies the core setup layer, through IGetApplicationUniqueInfoHandler, with values held in the
 * AppModel layer: the proxy name and user agent from AppModelConstants, the proxy dialog texts
 * from AppModelResources, and the window handle from AppModelSettings. Each method reads its
 * source when called and the class keeps no state.
 */
using System;
using Selnevel.IJ.ESetup.AppModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreHandlers;

namespace Selnevel.IJ.ESetup.AppModel.ESetupAppModels
{
    /// <summary>
    /// AppModel層のGetApplicationUniqueInfoHandlerの実装クラス
    /// </summary>
    public class ESetupGetApplicationUniqueInfoHandler : IGetApplicationUniqueInfoHandler
    {
        /// <summary>
        /// アプリケーションのプロキシー名を返す。
        /// </summary>
        public string GetApplicationProxyName()
        {
            return AppModelConstants.PROXY_NAME;
        }

        /// <summary>
        /// アプリケーションのユーザーエージェント名を返す。
        /// </summary>
        public string GetApplicationUserAgent()
        {
            return AppModelConstants.USER_AGENT;
        }

        /// <summary>
        /// プロキシーダイアログで表示するメッセージを返す。
        /// </summary>
        /// <param name="title">プロキシーダイアログのタイトルに表示するメッセージ</param>
        /// <param name="description">プロキシーダイアログの説明に表示するメッセージ</param>
        public void GetProxyDialogMessages(out string title, out string description)
        {
            // Both out parameters are always assigned, so callers get title and description
            // together from one call.
            title = AppModelResources.ProxyTitle;
            description = AppModelResources.ProxyDescription;
        }

        /// <summary>
        /// アプリケーションのハンドルを返すメソッド。
        /// </summary>
        /// <returns>アプリケーションのハンドル</returns>
        public IntPtr GetWindowHandle()
        {
            // Read on every call rather than cached, so a handle stored in AppModelSettings after
            // this object was created is still returned.
            return AppModelSettings.ApplicationWindowHandle;
        }
    }
}
