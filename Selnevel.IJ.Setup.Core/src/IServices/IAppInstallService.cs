namespace Selnevel.IJ.Setup.Core.IServices
{
    using System.Collections.Generic;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;

    /// <summary>
    /// This class provides the interface of AppInstallService.
    /// </summary>
    public interface IAppInstallService
    {
        /// <summary>
        /// This method deletes AppInstall registry.
        /// </summary>
        void DeleteAppInstallRegSubkey();

        /// <summary>
        /// Reports whether the send-info EULA can be shown for the app at appPath with the given
        /// resource IDs.
        /// </summary>
        bool IsAvailableShowSendInfoEULA(string appPath, List<string> resourceIDs);

        /// <summary>
        /// Returns the send-info EULA texts for the given resource IDs, keyed by string.
        /// </summary>
        Dictionary<string, string> GetShowSendInfoEULA(string appPath, List<string> resourceIDs);

        /// <summary>
        /// This method performs ESP installation processing.
        /// </summary>
        /// <param name="installer">Keep the support code-specific information for ESP installation.</param>
        /// <returns>Whether the installation is successful or not.</returns>
        bool InstallESP(IAppInstaller installer);

        /// <summary>
        /// This method performs EIR installation processing.
        /// </summary>
        /// <param name="installer">Keep the support code-specific information for EIR installation.</param>
        /// <returns>Whether the installation is successful or not.</returns>
        bool InstallEIR(IAppInstaller installer);

        /// <summary>
        /// This method create instance of IAppInstaller.
        /// </summary>
        /// <returns>Instance of IAppInstaller.</returns>
        IAppInstaller CreateAppInstallerInfo();
    }
}
