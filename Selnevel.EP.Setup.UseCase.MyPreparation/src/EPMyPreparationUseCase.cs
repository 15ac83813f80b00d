/*
 * Runs the preparation steps by passing each request to one of three services taken from the
 * constructor's list: the registration service handles firewall exceptions and reading or saving
 * consent values, the install service builds and runs the installer, and the manual service opens
 * a browser. Saved consent is tagged with the Version of the first shared read-only send-details
 * record. InstallESP reads the stored service consent value, so consent should be saved before it
 * is called if the install is to follow it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.EP.Setup.Core.IServices;
using Selnevel.EP.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.EP.Setup.UseCase.MyPreparation
{
    public class EPMyPreparationUseCase : UseCaseBase, IEPMyPreparationUseCase
    {
        #region define

        private readonly IEPAppInstallService appInstallService;
        private readonly IAppInfoRegisterService registerService;
        private readonly IWebManualService webManualService;

        #endregion

        #region constructor

        /// <summary>
        /// Initializes an instance of this class by extracting the services it uses from the given list.
        /// </summary>
        /// <param name="serviceList">Service list using in use case.</param>
        public EPMyPreparationUseCase(IEnumerable<object> serviceList) : base(serviceList)
        {
            // Each service is looked up by its interface type and wrapped by CreateAutoLogger; the
            // as cast yields null when the extracted object does not implement that interface.
            this.appInstallService = LoggerFactory.CreateAutoLogger(this.ExtractService(typeof(IEPAppInstallService)) as IEPAppInstallService);
            this.registerService = LoggerFactory.CreateAutoLogger(this.ExtractService(typeof(IAppInfoRegisterService)) as IAppInfoRegisterService);
            this.webManualService = LoggerFactory.CreateAutoLogger(this.ExtractService(typeof(IWebManualService)) as IWebManualService);
        }

        #endregion

        #region IEPMyPreparationUseCase

        public bool RegisterFirewallUnblock(string appPath, string appName)
        {
            // Yields false instead of throwing when the registration service is null.
            return this.registerService?.RegistFirewallUnblock(appPath, appName) ?? false;
        }

        public bool ResetFirewallUnblock(string appPath, string appName)
        {
            if (this.registerService == null)
            {
                return false;
            }

            return this.registerService?.UnregistFirewallUnblock(appPath, appName) ?? false;
        }

        public bool IsNeedAskAgeForSendingInformation(string userLocale)
        {            
            bool result;
            // Only the exact, case-sensitive locale "KR" can lead to an age question; "kr", "KOR",
            // null or empty all return false.
            if (!string.IsNullOrEmpty(userLocale) && userLocale.Equals("KR", StringComparison.Ordinal))
            {
                uint type = 0;
                this.registerService.GetRegistryValueSendInfoAgree(SendInfoAgreeType.SENDINFO_VERIFY_AGE_OVER14, out type);

                // A stored value of 1 for the age-check entry (over 14) skips the question; any
                // other value, including the 0 the read starts from, makes the method return true.
                if (type == 1)
                {
                    result = false;
                }
                else
                {
                    result = true;
                }
            }
            else
            {
                result = false;
            }

            return result;
        }

        public bool IsNeedShowSendingInformationDetails()
        {
            ISendDetailsXMLInfo xmlInfo = StorageFactory.GetSharedInstanceAsReadOnly<ISendDetailsXMLInfo>().ListAllAsReadOnly().FirstOrDefault();
            // Details are shown only when a record exists, its Version parses as an int and all
            // six WW and CN texts are non-empty; with no record, Version is null, TryParse fails
            // and false is returned.
            if (!int.TryParse(xmlInfo?.Version, out var version) || string.IsNullOrEmpty(xmlInfo?.PrivacyPolisy_WW)
                || string.IsNullOrEmpty(xmlInfo?.PrivacyPolisy_CN) || string.IsNullOrEmpty(xmlInfo?.ServiceDetail_WW) || string.IsNullOrEmpty(xmlInfo?.ServiceDetail_CN) || string.IsNullOrEmpty(xmlInfo?.AnalysisDetail_WW) || string.IsNullOrEmpty(xmlInfo?.AnalysisDetail_CN))
            {
                return false;
            }

            return true;
        }

        public void SaveSendingInformationAgreement(bool isAgreeService, bool isAgreeAnalysis)
        {
            // Version is null when there is no record and is passed on unchanged.
            string xmlVersion = StorageFactory.GetSharedInstanceAsReadOnly<ISendDetailsXMLInfo>().ListAllAsReadOnly().FirstOrDefault()?.Version;
            this.registerService.SaveSendInfoAgree(xmlVersion, isAgreeService, isAgreeAnalysis);
        }

        public void SaveSendInfoAgreeAskAgeResult(bool isVerifyAgeOver14)
        {
            string xmlVersion = StorageFactory.GetSharedInstanceAsReadOnly<ISendDetailsXMLInfo>().ListAllAsReadOnly().FirstOrDefault()?.Version;
            this.registerService.SaveSendInfoAgreeAskAgeResult(xmlVersion, isVerifyAgeOver14);
        }

        public bool InstallESP(IAppInstaller installer)
        {
            uint type = 0;
            // Installs with consent only when the stored service value is exactly 1.
            this.registerService.GetRegistryValueSendInfoAgree(SendInfoAgreeType.SENDINFO_SERVICE, out type);
            return appInstallService?.InstallESP(installer, type == 1) ?? false;
        }

        public bool InstallESP_Uluru(IAppInstaller installer, bool isInstall)
        {
            // Ignores stored consent; the caller's flag decides.
            return appInstallService?.InstallESP(installer, isInstall) ?? false;
        }

        public IAppInstaller CreateAppInstallerInfo()
        {
            // Returns null when there is no install service.
            return appInstallService?.CreateAppInstallerInfo();
        }

        public void OpenWebManual(string url)
        {
            this.webManualService.OpenWebManualViaBrowser(url);
        }

        #endregion
    }
}
