/*
 * Declares the setup preparation steps: registering and resetting a firewall unblock for an
 * application, asking for and saving consent to send information (with an age check that depends
 * on the user locale), and installing ESP.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;

namespace Selnevel.EP.Setup.Core.IUseCases
{
    public interface IEPMyPreparationUseCase
    {
        bool RegisterFirewallUnblock(string appPath, string appName);
        bool ResetFirewallUnblock(string appPath, string appName);

        bool IsNeedAskAgeForSendingInformation(string userLocale);
        bool IsNeedShowSendingInformationDetails();
        void SaveSendingInformationAgreement(bool isAgreeService, bool isAgreeAnalysis);
        void SaveSendInfoAgreeAskAgeResult(bool isVerifyAgeOver14);
        bool InstallESP(IAppInstaller installer);

        /// <summary>
        /// Installs ESP when started from Uluru: the caller's flag decides, not the stored consent.
        /// </summary>
        bool InstallESP_Uluru(IAppInstaller installer, bool isInstall);
        /// <summary>
        /// Returns an IAppInstaller, the type that InstallESP and InstallESP_Uluru accept.
        /// </summary>
        IAppInstaller CreateAppInstallerInfo();
        void OpenWebManual(string url);
    }
}
