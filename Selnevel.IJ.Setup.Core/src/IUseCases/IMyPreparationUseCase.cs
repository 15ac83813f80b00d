namespace Selnevel.IJ.Setup.Core.IUseCases
{
    using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;

    /// <summary>
    /// This interface provides system setup feature.
    /// </summary>
    public interface IMyPreparationUseCase
    {
        /// <summary>
        /// This method register FirewallUnblock.
        /// </summary>
        /// <param name="appPath">A full path of app install folder.</param>
        /// <param name="appName">A app exe file name.</param>
        /// <returns>Execution result.</returns>
        bool RegisterFirewallUnblock(string appPath, string appName);

        /// <summary>
        /// Removes the firewall entry registered for the same path and name.
        /// </summary>
        bool ResetFirewallUnblock(string appPath, string appName);

        /// <summary>
        /// This method deletes AppInstall registry.
        /// </summary>
        void DeleteAppInstallRegistry();

        /// <summary>
        /// This method registers the EULA download path.
        /// Note:If it is a gateway type model, there is no GUI because it does not go through the resource donwlad of smartGS.
        /// Therefore, Only EULA must always be downloaded.
        /// </summary>
        /// <param name="eulaPath">EULA Download path</param>
        void SaveEULAVersion(string eulaPath);

        /// <summary>
        /// Decides from userLocale whether to ask the user's age before consent.
        /// </summary>
        bool IsNeedAskAgeForSendingInformation(string userLocale);

        /// <summary>
        /// Reports whether the sending-information details should be shown.
        /// </summary>
        bool IsNeedShowSendingInformationDetails();

        /// <summary>
        /// Saves the service and analysis consent choices.
        /// </summary>
        void SaveSendingInformationAgreement(bool isAgreeService, bool isAgreeAnalysis);

        /// <summary>
        /// Saves whether the user stated they are over 14.
        /// </summary>
        void SaveSendInfoAgreeAskAgeResult(bool isVerifyAgeOver14);

        /// <summary>
        /// Writes the saved consent state to the registry.
        /// </summary>
        void SetRegistrySendInfoAgree();

        /// <summary>
        /// This method perform ESP installation.
        /// </summary>
        /// <returns>The execution results.</returns>
        bool InstallESP(IAppInstaller installer);

        /// <summary>
        /// This method create instance of IAppInstaller.
        /// </summary>
        /// <returns>Instance of IAppInstaller.</returns>
        IAppInstaller CreateAppInstallerInfo();

        /// <summary>
        /// This method jumps to the specified URL.
        /// </summary>
        /// <param name="url">URL path.</param>
        void OpenWebManual(string url);

        /// <summary>
        /// This method launch 'AppHelper'.
        /// </summary>
        /// <returns>The execution results.</returns>
        bool LaunchSetupHelper();

        /// <summary>
        /// Closes the helper process that LaunchSetupHelper started.
        /// </summary>
        void CloseSetupHelper();

        /// <summary>
        /// Reports whether consent has already been recorded.
        /// </summary>
        bool IsExistSendInfoAgree();
    }
}
