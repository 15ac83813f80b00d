/*
 * Supplies the application-specific values that the setup core asks for through
 * IGetApplicationUniqueInfoHandler: a proxy name, a user agent, proxy dialog text and the main
 * window handle. Only the proxy name varies, depending on the static launch flag held by
 * ESetupJsonHandler; the other values come straight from constants, resources and settings.
 */
using System;
using Selnevel.IJ.ESetup.AppModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreHandlers;

namespace Selnevel.IJ.ESetup.AppModel.ESetupAppModels
{
    /// <summary>
    /// ESetupGetApplicationUniqueInfoHandler
    /// </summary>
    public class ESetupGetApplicationUniqueInfoHandler : IGetApplicationUniqueInfoHandler
    {
        /// <summary>
        /// GetApplicationProxyName
        /// </summary>
        /// <returns>proxy name</returns>
        public string GetApplicationProxyName()
        {
            // The flag must be set before this is called; until then it is false and the standard
            // proxy name is returned.
            return ESetupJsonHandler.IsLaunchFromUluru == false ?
                   AppModelConstants.PROXY_NAME :
                   AppModelConstants.PROXY_NAME_ULURU;
        }

        /// <summary>
        /// GetApplicationUserAgent
        /// </summary>
        /// <returns>user agent</returns>
        public string GetApplicationUserAgent()
        {
            return AppModelConstants.USER_AGENT;
        }

        /// <summary>
        /// GetProxyDialogMessages
        /// </summary>
        /// <param name="title">title</param>
        /// <param name="description">description</param>
        public void GetProxyDialogMessages(out string title, out string description)
        {
            title = AppModelResources.ProxyTitle;
            description = AppModelResources.ProxyDescription;
        }

        /// <summary>
        /// GetApplicationWindowHandle
        /// </summary>
        /// <returns>handle</returns>
        public IntPtr GetWindowHandle()
        {
            return AppModelSettings.ApplicationWindowHandle;
        }
    }
}
